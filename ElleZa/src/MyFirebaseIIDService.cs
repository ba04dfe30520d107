/*
 * Background service that receives token refresh events, logs the new registration token and
 * passes it to SendRegistrationToServer.
 */
using Android.App;
using Android.Util;
using Firebase.Iid;

namespace ElleZa
{
  [Service]
  [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
  public class MyFirebaseIIDService : FirebaseInstanceIdService
  {
    const string TAG = "MyFirebaseIIDService";
    public override void OnTokenRefresh()
    {
      var refreshedToken = FirebaseInstanceId.Instance.Token;
      Log.Debug(TAG, "Refreshed token: " + refreshedToken);
      SendRegistrationToServer(refreshedToken);
    }

    void SendRegistrationToServer(string token)
    {
    }
  }
}
