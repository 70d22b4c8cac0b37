using UnityEngine;

/// <summary>
/// Marks a shop row's ad button, whose reward is paid in cash.
/// </summary>
public class AwardIsCashBtn : MonoBehaviour
{
}
