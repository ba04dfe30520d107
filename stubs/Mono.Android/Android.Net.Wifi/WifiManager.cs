// Stand-in for the Android host (Mono.Android): Android.Net.Wifi, a Wi-Fi connection with a fixed signal.
using System;

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        internal WifiManager() { }

        public WifiInfo ConnectionInfo { get; } = new WifiInfo();

        // As Android: -100 dBm and below is level 0, -55 dBm and above the top level.
        public static int CalculateSignalLevel(int rssi, int numLevels)
        {
            if (rssi <= -100) return 0;
            if (rssi >= -55) return numLevels - 1;
            return (rssi + 100) * (numLevels - 1) / 45;
        }
    }

    public class WifiInfo : Java.Lang.Object
    {
        internal WifiInfo() { }

        public int Rssi => -60;
        public string MacAddress => "02:00:00:00:00:00";
    }
}
