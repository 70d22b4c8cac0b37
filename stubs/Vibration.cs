// Stand-in for the Nice Vibrations library (MoreMountains.NiceVibrations). The scripts import the
// namespace and call nothing in it; there is no vibrator here.
namespace MoreMountains.NiceVibrations
{
    public static class Vibrator
    {
    }
}
