// Stand-in for the Android host (Mono.Android): Android.Locations, a location service that never gets a fix.
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Android.Locations
{
    public enum Accuracy { NoRequirement = 0, Fine = 1, Coarse = 2 }

    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public class Criteria : Java.Lang.Object
    {
        public Accuracy Accuracy { get; set; }
    }

    public class Location : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float Accuracy { get; set; }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class LocationManager : Java.Lang.Object
    {
        // The listeners asking for updates; none is ever called.
        internal readonly List<ILocationListener> Listeners = new List<ILocationListener>();

        internal LocationManager() { }

        /// <summary>
        /// Both names come back whatever the criteria and enabledOnly; Android filters its
        /// providers by them.
        /// </summary>
        public IList<string> GetProviders(Criteria criteria, bool enabledOnly) => new List<string> { "gps", "network" };

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener) => Listeners.Add(listener);

        public void RemoveUpdates(ILocationListener listener) => Listeners.Remove(listener);
    }

    public class Address : Java.Lang.Object { }

    public class Geocoder : Java.Lang.Object
    {
        public Geocoder(Context context) { }

        /// <summary>
        /// Always an empty list here, as Android gives only when it finds no address.
        /// </summary>
        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) =>
            Task.FromResult<IList<Address>>(new List<Address>());
    }
}
