/*
 * Full-screen activity that pages through a customer's photos held on the server, one at a time.
 * OnCreate takes CustomerID and ImageCount from the intent, wires the Back, Previous and Next
 * buttons, and loads photo 0. The arrow buttons move currentIndex and call processNextImage, which
 * resets button states and the counter before loadCurrentPhoto fetches and decodes the image in
 * the background. A timer refreshes the title bar's time and battery every 10 seconds while the
 * activity is resumed.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Android.Views;
using Newtonsoft.Json;
using IO = System.IO;

namespace ElleZa
{
  [Activity(Label = "Network Gallery", Theme = "@android:style/Theme.Light.NoTitleBar")]
  public class NetworkGalleryActivity : Activity
  {

    private TextView tvTime;
    private TextView tvBattery;
    private ImageView ivWifi;
    private ImageView ivBattery;
    private TokenTitleBar newTitleBar;
    /// <summary>
    /// currentIndex is zero-based. When imageCount is at least 1 it stays between 0 and imageCount
    /// - 1, because processNextImage disables each button at its end.
    /// </summary>
    int currentIndex = 0;
    int imageCount = 0;
    string customerID = "";

    private TextView tvNumberOfImages;
    private Button btnNext;
    private Button btnPrevious;
    private Button btnBack;
    private ImageView ivUserPhoto;


    System.Timers.Timer titleBarTimer;
    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      
      customerID = this.Intent.GetStringExtra("CustomerID");
      imageCount = this.Intent.GetIntExtra("ImageCount", 0);

      currentIndex = 0;

      Window.AddFlags(WindowManagerFlags.Fullscreen);
      Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

      SetContentView(Resource.Layout.networkgallery);

      tvTime = (TextView)FindViewById(Resource.Id.tvTime);
      tvBattery = (TextView)FindViewById(Resource.Id.tvBattery);
      ivWifi = (ImageView)FindViewById(Resource.Id.wifiStatus);
      ivBattery = (ImageView)FindViewById(Resource.Id.batteryStatus);
      newTitleBar = new TokenTitleBar(this, tvTime, tvBattery, ivWifi, ivBattery);

      titleBarTimer = new System.Timers.Timer();
      titleBarTimer.Interval = 10000;
      // Elapsed fires on a pool thread, so the title bar update goes through RunOnUiThread. The
      // timer is started only in OnResume.
      titleBarTimer.Elapsed += delegate (object sender, ElapsedEventArgs e)
      {
        RunOnUiThread(() => newTitleBar.updateTimeandBattery());
      };

      ivUserPhoto = (ImageView)FindViewById(Resource.Id.userPhoto);

      btnBack = (Button)FindViewById(Resource.Id.btnBack);
      btnBack.Click += delegate (object a, EventArgs b)
      {
        try
        {
          Finish();
        }
        catch (Exception ex)
        {
          Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
        }
      };

      btnPrevious = (Button)FindViewById(Resource.Id.btnPrevious3View);
      btnPrevious.Click += delegate (object a, EventArgs b)
      {
        try
        {
          currentIndex--;
          ivUserPhoto.SetImageResource(0);
          processNextImage();
        }
        catch (Exception ex)
        {
          Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
        }
      };

      // At index 0 there is nothing before, so Previous starts disabled. Next is disabled below
      // when fewer than two images exist.
      btnPrevious.Enabled = false;

      btnNext = (Button)FindViewById(Resource.Id.btnNext3View);
      btnNext.Click += delegate (object a, EventArgs b)
      {
        try
        {
          currentIndex++;
          ivUserPhoto.SetImageResource(0);
          processNextImage();
        }
        catch (Exception ex)
        {
          Toast.MakeText(this, ex.Message, ToastLength.Short).Show();
        }
      };

      if (imageCount < 2)
      {
        btnNext.Enabled = false;
      }

      tvNumberOfImages = (TextView)FindViewById(Resource.Id.tvNumberOfImages3);
      // The counter shows one-based positions, e.g. index 0 of 3 images reads "1 of 3". With
      // ImageCount missing from the intent it reads "1 of 0".
      tvNumberOfImages.Text = (currentIndex + 1).ToString() + " of " + imageCount.ToString();

      loadCurrentPhoto();

    }

    protected override void OnResume()
    {
      base.OnResume();
      if (!HomeActivity.device.ScreenOrientation)
      {
        RequestedOrientation = ScreenOrientation.Portrait;
      }
      else
      {
        RequestedOrientation = ScreenOrientation.ReversePortrait;
      }
      newTitleBar.updateTimeandBattery();
      titleBarTimer.Start();
    }
    protected override void OnPause()
    {
      base.OnPause();
      titleBarTimer.Stop();
    }
    protected override void OnDestroy()
    {
      base.OnDestroy();
      titleBarTimer.Dispose();
    }

    public void processNextImage()
    {
      // With 3 images, index 2 fails 2 < 2 and disables Next, while index 0 disables Previous.
      // Index 1 enables both.
      if (currentIndex < imageCount - 1)
        btnNext.Enabled = true;
      else
        btnNext.Enabled = false;
      if (currentIndex > 0)
        btnPrevious.Enabled = true;
      else
        btnPrevious.Enabled = false;

      tvNumberOfImages.Text = (currentIndex + 1).ToString() + " of " + imageCount.ToString();

      loadCurrentPhoto();
    }

    public void loadCurrentPhoto()
    {
      // The async lambda runs on the pool. Failures are caught inside it and shown as toasts.
      // currentIndex is read when loadCurrentPhoto is called, not when the task runs.
      int requestedIndex = currentIndex;
      // new Task over an async lambda finishes at the lambda's first await, so tsk does not track
      // the download. Start simply returns.
      Task tsk = new Task(async () =>
      {
        // The server address, log and key come from the device held by
        // ContactDetailsActivity.thisActivity. That activity also supplies the context and UI
        // thread for every toast here.
        SendDataToServer sendData = new SendDataToServer(ContactDetailsActivity.thisActivity.newDevice.NetAddress, ContactDetailsActivity.thisActivity.newDevice.NetLog, ContactDetailsActivity.thisActivity.newDevice.NetKey);

        PhotoFromServer photoFromServer = new PhotoFromServer(customerID, requestedIndex);
        try
        {
          await sendData.DownloadImageAsync(photoFromServer);
          if (sendData.responseSuccess)
          {
            try
            {
              // The response JSON is parsed into PhotoRequestResponse, and its Image bytes are
              // wrapped in a MemoryStream rewound to the start for decoding. A missing Image or
              // undecodable data lands in the catch below as "Picture not sent 1".
              var deserializedProduct = JsonConvert.DeserializeObject<PhotoRequestResponse>(sendData.ResponseFromServer);
              ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Photo successfully received from server", ToastLength.Short).Show());

              IO.MemoryStream ms = new IO.MemoryStream();
              ms = new IO.MemoryStream(deserializedProduct.Image, 0, deserializedProduct.Image.Length);
              ms.Seek(0, IO.SeekOrigin.Begin);

              Bitmap bitmap = await BitmapFactory.DecodeStreamAsync(ms);
              Bitmap bm = bitmap;
              // The bitmap is shown only if the user has not paged on since the request. A late
              // reply for an old index is dropped rather than replacing the current photo.
              ContactDetailsActivity.thisActivity.RunOnUiThread(() => { if (requestedIndex == currentIndex) ivUserPhoto.SetImageBitmap(bm); });
            }
            catch (Exception ex)
            {
              ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 1: " + ex.Message, ToastLength.Short).Show());
            }
          }
          else
          {
            // "2" marks a reply the server call flagged as failed, shown with its raw response.
            // "3" marks an exception from the download itself.
            ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 2: " + sendData.ResponseFromServer, ToastLength.Short).Show());
          }
        }
        catch (Exception ex)
        {
          ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 3: " + ex.Message, ToastLength.Short).Show());
        }
      });
      tsk.Start();
    }

  }
}
