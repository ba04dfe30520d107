/*
 * Android activity that keeps a fixed list of manifest permission names and an integer request
 * code, and on creation runs the base activity setup, then compares the device API level with 23.
 */
using Android;
using Android.App;
using Android.OS;
using Android.Util;
using Android.Content.PM;
using Android.Views;
using Android.Widget;

namespace ElleZa
{
	/// <summary>
	/// The Activity attribute registers this class with Android and sets the title label shown for
	/// it.
	/// </summary>
	[Activity(Label = "ActivationActivity")]
	public class ActivationActivity : Activity
	{
		const int RequestLocationId = 0;

		readonly string[] Permissions =
		{
			   Android.Manifest.Permission.Flashlight,
				Android.Manifest.Permission.Internet,
				 Android.Manifest.Permission.WriteExternalStorage,
				Android.Manifest.Permission.ReadExternalStorage,
				Android.Manifest.Permission.ReceiveBootCompleted,
				Android.Manifest.Permission.WakeLock,
				Android.Manifest.Permission.DevicePower,
				Android.Manifest.Permission.AccessWifiState,
				Android.Manifest.Permission.ReadPhoneState,
				Android.Manifest.Permission.Bluetooth,
				Android.Manifest.Permission.SetAlarm,
				Android.Manifest.Permission.ChangeWifiState,
				Android.Manifest.Permission.Vibrate,
				Android.Manifest.Permission.AccessCoarseLocation,
				Android.Manifest.Permission.AccessFineLocation,
				Android.Manifest.Permission.CaptureVideoOutput,
				Android.Manifest.Permission.Camera
		};

		protected override async void OnCreate(Bundle savedInstanceState)
		{
			// Base setup runs first because Android requires every OnCreate override to call it.
			base.OnCreate(savedInstanceState);
			if (((int)Build.VERSION.SdkInt >= 23))
			{
			}

		}
	}
}
