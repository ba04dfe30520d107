/*
 * Background service that logs each incoming message's sender and notification body, then shows
 * its title and body as a short toast.
 */
using System;
using Android.App;
using Android.Util;
using Firebase.Messaging;

namespace ElleZa
{
  [Service]
  [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
  public class MyFirebaseMessagingService : FirebaseMessagingService
  {
    const string TAG = "MyFirebaseMsgService";
    public override void OnMessageReceived(RemoteMessage message)
    {
      Log.Debug(TAG, "From: " + message.From);
      Log.Debug(TAG, "Notification Message Body: " + message.GetNotification()?.Body);

      // The toast is posted to a Handler on the main looper so it is made on the UI thread. A
      // message without a notification shows only "  :  ".
      var handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
      Action myAction = () =>
      {
        Android.Widget.Toast.MakeText(ApplicationContext, message.GetNotification()?.Title + "  :  " + message.GetNotification()?.Body, Android.Widget.ToastLength.Short).Show();
      };
      handler.Post(myAction);
    }
  }
}
