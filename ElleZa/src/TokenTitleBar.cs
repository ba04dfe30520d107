/*
 * Keeps a status strip of clock, battery percentage, charging icon and Wi-Fi signal icon up to
 * date for the screen that owns the views. The constructor stores the views and context and makes
 * a tap on the Wi-Fi icon open the system Wi-Fi settings. updateTimeandBattery reads the time, the
 * last battery broadcast and the Wi-Fi RSSI, and redraws the Wi-Fi icon only when its level
 * changes; the overload with pulse also animates the icon while that level is 0. lastWifiLevel is
 * the state both methods share, and because they set view properties, callers run them on the UI
 * thread.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Graphics.Drawables;
using Android.App;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Java.Util;
using System.Timers;
using Android.Animation;

//creates an object that is a title bar for the token devices
namespace ElleZa
{
    public class TokenTitleBar
    {
        TextView clock;
        TextView battery;
        ImageView batIcon;
        Context context;

        ImageView ivWifiSignal;
        /// <summary>
        /// Starts at 0, so a first reading of level 0 does not redraw and the icon keeps its layout
        /// image until the level changes.
        /// </summary>
        int lastWifiLevel = 0;
        /// <summary>
        /// Created once on the first pulse at level 0 and kept afterwards.
        /// </summary>
        ObjectAnimator scaleDown;

        public TokenTitleBar(Context cont, TextView c, TextView b, ImageView i, ImageView bat)
        {
            context = cont;
            clock = c;
            battery = b;
            ivWifiSignal = i;
            batIcon = bat;
            ivWifiSignal.Click += (o, a) =>
            {
                try
                {
                    Intent CaptureIntent = new Intent(Android.Provider.Settings.ActionWifiSettings);
                    cont.StartActivity(CaptureIntent);
                }
                catch (Exception e)
                {
                    Toast.MakeText(cont, e.Message, ToastLength.Short).Show();
                }

            };
        }

        //method to update both items at same time and can be ran anywhere
        public void updateTimeandBattery()
        {
            try
            {
                DateTime time = DateTime.Now.ToLocalTime();
                string t = time.ToString("h:mmtt M/d/yy");

                clock.Text = t;

                //find battery info
                var iFilter = new IntentFilter(Intent.ActionBatteryChanged);
                // Passing a null receiver returns the last sticky battery-changed intent without
                // subscribing, so nothing has to be unregistered.
                var battery = context.RegisterReceiver(null, iFilter);
                int level = battery.GetIntExtra(BatteryManager.ExtraLevel, -1);
                int scale = battery.GetIntExtra(BatteryManager.ExtraScale, -1);
                // Level 45 of scale 50 gives 4500 / 50 = 90, shown as "90%"; the double math keeps
                // the fraction until the floor.
                int percentage = (int)Math.Floor(level * 100d / scale);
                this.battery.Text = percentage.ToString() + "%";
                // ExtraPlugged is 0 on battery power and non-zero for any charger type.
                int batStatus = battery.GetIntExtra(BatteryManager.ExtraPlugged, 0);
                changeBatteryIcon(batStatus);//updates the battery icon

                //change wifi icon
                WifiManager wifi = (WifiManager)context.GetSystemService(Context.WifiService);
                int numberOfLevels = 5;

                //Update the SignalLevel
                WifiInfo wifiInfo = wifi.ConnectionInfo;

                // With 5 levels, CalculateSignalLevel maps the RSSI to 0 through 4, weakest to
                // strongest.
                int wifiLevel = WifiManager.CalculateSignalLevel(
                    wifiInfo.Rssi, numberOfLevels);
                if (wifiLevel != lastWifiLevel)
                {
                    changeWiFiIcon(wifiLevel);
                    lastWifiLevel = wifiLevel;
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged with the message as both tag and text; views already set
                // keep their new values.
                Log.Error(ex.Message, ex.Message.ToString());
            }
        }

        /// <summary>
        /// With pulse set and a level of 0, the first call creates the animator and starts it; once
        /// the level is non-zero, End jumps the animation to its last frame.
        /// </summary>
        public void updateTimeandBattery(bool pulse)
        {
            updateTimeandBattery();
            if (pulse)
            {
                if (lastWifiLevel == 0)
                {
                    if (scaleDown == null)
                    {
                        scaleDown = ObjectAnimator.OfPropertyValuesHolder(ivWifiSignal,
                            PropertyValuesHolder.OfFloat("scaleX", 0.8f),
                            PropertyValuesHolder.OfFloat("scaleY", 0.8f));
                        // Each pass shrinks the icon to 0.8 of its size over 310 ms.
                        scaleDown.SetDuration(310);

                        // 20 repeats means 21 passes, alternating shrink and grow, about 6.5
                        // seconds in all.
                        scaleDown.RepeatCount = 20;
                        scaleDown.RepeatMode = ValueAnimatorRepeatMode.Reverse;

                        scaleDown.Start();
                    }
                }
                else if (scaleDown != null && (lastWifiLevel != 0))
                {
                    scaleDown.End();
                }
            }
        }

        private void changeBatteryIcon(int bat)
        {
            if (bat == 0)//no charge
            {
                batIcon.SetImageResource(Resource.Drawable.battery_discharge);
            }
            else//charging!!
            {
                batIcon.SetImageResource(Resource.Drawable.battery_charge);
            }
        }

        /// <summary>
        /// Level 4 shows three bars, 3 shows two, 2 shows one, 1 shows the zero-bar image, and 0 or
        /// any other value shows the no-signal image.
        /// </summary>
        private void changeWiFiIcon(int wifiL)
        {
            if (wifiL == 4)
            {
                ivWifiSignal.SetImageResource(Resource.Drawable.wifi_3bar);
            }
            else if (wifiL == 3)
            {
                ivWifiSignal.SetImageResource(Resource.Drawable.wifi_2bar);
            }
            else if (wifiL == 2)
            {
                ivWifiSignal.SetImageResource(Resource.Drawable.wifi_1bar);
            }
            else if (wifiL == 1)
            {
                ivWifiSignal.SetImageResource(Resource.Drawable.wifi_0bar);
            }
            else
            {
                ivWifiSignal.SetImageResource(Resource.Drawable.wifi_nullbar);
            }

        }
    }
}
