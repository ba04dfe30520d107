// Stand-in for the Android host (Mono.Android): Android.Views.SurfaceView; its surface is made once the screen shows (SurfaceCreated), and never draws.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;

namespace Android.Views
{
    public enum SurfaceType { PushBuffers = 3 }

    public interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
        void SetType(SurfaceType type);
    }

    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context) { }

        public ISurfaceHolder Holder { get; } = new SurfaceHolder();

        sealed class SurfaceHolder : ISurfaceHolder
        {
            readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback>();

            public void AddCallback(ISurfaceHolderCallback callback)
            {
                if (!callbacks.Contains(callback)) callbacks.Add(callback);
                HostRuntime.Host.Post(() => { if (callbacks.Contains(callback)) callback.SurfaceCreated(this); });
            }
            public void RemoveCallback(ISurfaceHolderCallback callback) => callbacks.Remove(callback);
            public void SetType(SurfaceType type) { }
        }
    }
}
