// Stand-in for the Android host (Mono.Android): Android.Bluetooth.BluetoothAdapter, with the address Android gives apps.
namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        BluetoothAdapter() { }

        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public string Address => "02:00:00:00:00:00";
    }
}
