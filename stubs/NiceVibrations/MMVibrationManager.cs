// Stand-in for NiceVibrations (the phone's vibrator): a vibration writes a line.
using System;

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static void iOSInitializeHaptics() { }
        public static void Vibrate() => Console.WriteLine("[Vibration] vibrate");
    }
}
