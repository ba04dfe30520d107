/*
 * Shows the FileView layout full screen and, each time it returns to the foreground, locks the
 * screen to portrait or reverse portrait from the ScreenOrientation flag on HomeActivity.device.
 * If inflating the layout throws a Java exception, the message is shown as a short toast and the
 * activity stays open without content.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.IO;
using AndroidX.Fragment.App;

namespace ElleZa
{
    [Activity(Label = "File List", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class FilePickerActivity : FragmentActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set full screen view
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            // Fullscreen is added and ForceNotFullscreen cleared so that no other flag keeps the
            // status bar visible.
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

            try
            {
                SetContentView(Resource.Layout.FileView);
            }
            catch (Java.Lang.Exception e)
            {
                Toast.MakeText(this, e.Message, ToastLength.Short).Show();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // This is checked in OnResume rather than OnCreate, so a flag changed elsewhere takes
            // effect whenever this screen comes back; false gives Portrait and true gives
            // ReversePortrait.
            if (HomeActivity.device.ScreenOrientation == false)
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }
        }
    }
}
