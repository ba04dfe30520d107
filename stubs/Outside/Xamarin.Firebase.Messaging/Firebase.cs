// Stand-in for Firebase messaging (Xamarin.Firebase.Iid and .Messaging): a plain push-messaging service with this device's token.
using System;
using Android.App;

namespace Firebase.Iid
{
    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh() { }
    }

    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        // The registration token issued to this app instance.
        public string Token { get; } = Guid.NewGuid().ToString("N");
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }

    // A push message, as the host would deliver it to the service.
    public class RemoteMessage
    {
        readonly Notification notification;

        public RemoteMessage(string from, string title, string body)
        {
            From = from;
            notification = new Notification { Title = title, Body = body };
        }

        public string From { get; }

        public Notification GetNotification() => notification;

        public class Notification
        {
            public string Title { get; internal set; }
            public string Body { get; internal set; }
        }
    }
}
