using UnityEngine;

/// <summary>
/// Reads and writes single values in PlayerPrefs; every get returns its default when the key was
/// never saved. Bools are stored as ints, 1 for true.
/// </summary>
public class LocalDataManager : Util.Singleton<LocalDataManager>
{
    public string getStringValue(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public void setStringValue(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public int getIntValue(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public void setIntValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public bool getBoolValue(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public void setBoolValue(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
