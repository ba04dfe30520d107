using Android.App;

namespace ElleZa
{
    // The camera fragment ConfirmationDialog asks the camera permission for; only its request
    // code is used.
    public class Camera2BasicFragment : Fragment
    {
        public const int REQUEST_CAMERA_PERMISSION = 1;
    }
}
