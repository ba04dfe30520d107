/*
 * Shows stored photos as a grid of 150-pixel tiles, picked by the PhotoType intent extra: either
 * the customer photos named in the Photo table or the .jpg files in the free-picture folder.
 * OnCreate decodes every picture with DecodeTile, hands the list to ImageAdapter, and keeps it in
 * galleryBitmaps so OnDestroy can recycle the bitmaps. A timer refreshes the title bar's time and
 * battery every ten seconds between OnResume and OnPause, and OnDestroy disposes it. The switch
 * button reopens the activity with the other photo type. PhotoInfoFragment shows whether the photo
 * feature is unlocked.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;

using System;
using System.Linq;
using System.Timers;

using static Android.Provider.MediaStore;

namespace ElleZa
{
    [global::Android.App.Activity(Label = "Photos", Theme = "@android:style/Theme.Light.NoTitleBar")]
    public class PhotoGalleryActivity : Activity
    {
        private int scanPageNumber = 0;
        private int numberPerPage = 50;
        private string totalNumberOfScans = "";
        private int count = 0;
        private string photoType = "";
        private TextView tvTime;
        private TextView tvBattery;
        private ImageView ivWifi;
        private ImageView ivBattery;
        TokenTitleBar newTitleBar;
        private TableLayout tableLayout;
        private TextView tvNumberOfRecords;
        private Button btnNext;
        private Button btnPrevious;
        private Button btnBack;
        private Button btnSwitch;
        Timer titleBarTimer;
        private System.Collections.Generic.List<Bitmap> galleryBitmaps;

        protected override void OnCreate( Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );

            SetContentView( Resource.Layout.activity_photo );

            Window.AddFlags( WindowManagerFlags.Fullscreen );
            Window.ClearFlags( WindowManagerFlags.ForceNotFullscreen );


            // GetStringExtra gives null when the extra is missing; any value other than
            // "Customer", null included, takes the free-picture branch below.
            photoType = Intent.GetStringExtra( "PhotoType" );

            //set view and items
            SetContentView( Resource.Layout.activity_photo );

            //get ids
            tvTime = (TextView) FindViewById( Resource.Id.tvTime2 );
            tvBattery = (TextView) FindViewById( Resource.Id.tvBattery2 );
            ivWifi = (ImageView) FindViewById( Resource.Id.iWifi2 );
            ivBattery = (ImageView) FindViewById( Resource.Id.iChargeCable2 );

            newTitleBar = new TokenTitleBar( this, tvTime, tvBattery, ivWifi, ivBattery );

            titleBarTimer = new System.Timers.Timer();
            // The interval is in milliseconds, so the title bar updates every 10 seconds; the
            // timer is only created here and is started in OnResume.
            titleBarTimer.Interval = 10000;
            titleBarTimer.Elapsed += new ElapsedEventHandler( this.OnTimerEvent );

            //set up on click listeners
            tvNumberOfRecords = (TextView) FindViewById( Resource.Id.tvNumberOfRecords );
            btnNext = (Button) FindViewById( Resource.Id.btnNext );
            btnNext.Click += delegate
            {
                try
                {
                    scanPageNumber++;
                }
                catch( Exception ex )
                {
                    Toast.MakeText( this, ex.Message, ToastLength.Short ).Show();
                }
            };
            btnNext.Visibility = ViewStates.Invisible;
            btnPrevious = (Button) FindViewById( Resource.Id.btnPrevious );
            btnPrevious.Click += delegate
            {
                try
                {
                    scanPageNumber--;
                }
                catch( Exception ex )
                {
                    Toast.MakeText( this, ex.Message, ToastLength.Short ).Show();
                }
            };
            btnPrevious.Visibility = ViewStates.Invisible;
            btnBack = (Button) FindViewById( Resource.Id.btnBack );
            btnBack.Click += delegate
            {
                try
                {
                    base.Finish();
                }
                catch( Exception ex )
                {
                    Toast.MakeText( this, ex.Message, ToastLength.Short ).Show();
                }
            };
            btnSwitch = (Button) FindViewById( Resource.Id.btnSwitch );
            btnSwitch.Click += delegate
            {
                try
                {
                    // Any type other than "Customer" switches to "Customer". Finishing this
                    // instance after starting the new one keeps Back on the new screen from
                    // returning here.
                    Intent intent = new Intent( this, typeof( PhotoGalleryActivity ) );
                    if( photoType == "Customer" )
                        intent.PutExtra( "PhotoType", "FreePic" );
                    else
                        intent.PutExtra( "PhotoType", "Customer" );

                    this.StartActivity( intent );
                    base.Finish();
                }
                catch( Exception ex )
                {
                    Toast.MakeText( this, ex.Message, ToastLength.Short ).Show();
                }
            };

            if( photoType == "Customer" )
            {
                // Every row of the Photo table is read. Rows whose file is missing under App._dir,
                // or which DecodeTile can't decode, are skipped, so the count shown below can be
                // lower than the number of rows.
                var photos = HomeActivity.dbConnection.Query<Photo>( "SELECT * FROM Photo" );
                System.Collections.Generic.List<Bitmap> imageBitmaps = new System.Collections.Generic.List<Bitmap>();
                foreach( var photo in photos )
                {
                    Java.IO.File file = new Java.IO.File( App._dir, photo.PhotoFilename );
                    if( file.Exists() )
                    {
                        Bitmap bitmap = DecodeTile( file.AbsolutePath );
                        if( bitmap != null )
                            imageBitmaps.Add( bitmap );
                    }
                }

                var gridView = FindViewById<GridView>( Resource.Id.gridview );
                gridView.Adapter = new ImageAdapter( this, imageBitmaps );

                // The bitmaps are kept until the activity is destroyed, since the adapter draws them.
                galleryBitmaps = imageBitmaps;

                gridView.ItemClick += gridView_ItemClick;

                tvNumberOfRecords.Text = "Photos: " + imageBitmaps.Count.ToString();
            }
            else
            {
                System.Collections.Generic.IList<System.IO.FileSystemInfo> filesInDirectory = new System.Collections.Generic.List<System.IO.FileSystemInfo>();
                System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo( App._freepicdir.AbsolutePath );

                try
                {
                    // Helpers.IsVisible filters the listing first. Contains is case sensitive and
                    // matches ".jpg" anywhere in the name, so "a.JPG" is left out while
                    // "a.jpg.old" is kept.
                    foreach( System.IO.FileSystemInfo item in dir.GetFileSystemInfos().Where( item => Helpers.IsVisible( item ) ) )
                    {
                        if( item.Name.Contains( ".jpg" ) )
                            filesInDirectory.Add( item );
                    }
                }
                catch( Exception ex )
                {
                    // If the folder can't be listed, OnCreate returns with no adapter and no
                    // record count. The title bar and timer already exist, so OnResume and OnPause
                    // still work.
                    Android.Util.Log.Error( ex.Message, ex.Message.ToString() );
                    Toast.MakeText( this, "Problem retrieving contents of " + App._freepicdir?.ToString(), Android.Widget.ToastLength.Long ).Show();
                    return;
                }

                System.Collections.Generic.List<Bitmap> imageBitmaps = new System.Collections.Generic.List<Bitmap>();

                try
                {
                    foreach( System.IO.FileSystemInfo file in filesInDirectory )
                    {
                        Java.IO.File outputFile = new Java.IO.File( App._freepicdir, file.Name );
                        if( outputFile.Exists() )
                        {
                            Bitmap bitmap = DecodeTile( outputFile.AbsolutePath );
                            if( bitmap != null )
                                imageBitmaps.Add( bitmap );
                        }
                    }
                }
                catch( Exception ex )
                {
                    // A decode exception ends OnCreate before the grid gets an adapter.
                    Toast.MakeText( this, ex.Message, ToastLength.Long ).Show();
                    return;
                }

                var gridView = FindViewById<GridView>( Resource.Id.gridview );
                gridView.Adapter = new ImageAdapter( this, imageBitmaps );

                // Kept until the activity is destroyed, as in the customer branch.
                galleryBitmaps = imageBitmaps;

                gridView.ItemClick += gridView_ItemClick;

                tvNumberOfRecords.Text = "Free Pics: " + imageBitmaps.Count.ToString();
            }
        }

        void gridView_ItemClick( object sender, AdapterView.ItemClickEventArgs args )
        {
            // Only the tapped position is shown, as a toast.
            Toast.MakeText( this, args.Position.ToString(), ToastLength.Short ).Show();
        }

        /// <summary>
        /// The bounds are read first so the picture is sampled down to no less than the 150-pixel
        /// tile; null when the file can't be decoded.
        /// </summary>
        private static Bitmap DecodeTile( string path )
        {
            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InJustDecodeBounds = true;
            BitmapFactory.DecodeFile( path, options );
            options.InSampleSize = 1;
            // Doubles the sample size while halving once more would keep both sides at 150 or
            // more. For 1200x900: 2 gives 600x450, 4 gives 300x225, and 8 would give 150x112, so
            // the loop stops at 4 and decodes 300x225. When the bounds can't be read, both sides
            // come out below 150, the loop doesn't run, and the second decode returns null.
            while( options.OutWidth / ( options.InSampleSize * 2 ) >= 150 && options.OutHeight / ( options.InSampleSize * 2 ) >= 150 )
                options.InSampleSize *= 2;
            // Turned off so the second call returns pixels instead of only the bounds.
            options.InJustDecodeBounds = false;
            return BitmapFactory.DecodeFile( path, options );
        }

        /// <summary>
        /// Runs on every return to the screen. It fixes the orientation, refreshes the title bar at
        /// once so it doesn't wait ten seconds for the first tick, then restarts the timer stopped
        /// in OnPause.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            // A false ScreenOrientation locks portrait, and true locks the upside-down portrait.
            if( !HomeActivity.device.ScreenOrientation )
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                RequestedOrientation = Android.Content.PM.ScreenOrientation.ReversePortrait;
            }

            //Function to update time and battery life
            newTitleBar.updateTimeandBattery();

            //Timer to change setting on title bar
            titleBarTimer.Start();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Stopping here keeps Elapsed from posting title-bar updates while the activity is not
            // in the foreground.
            titleBarTimer.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            titleBarTimer.Dispose();
            // Recycle frees each bitmap's pixel memory, so none may be drawn afterwards;
            // galleryBitmaps is still null when OnCreate returned before storing it.
            if( galleryBitmaps != null )
            {
                foreach( Bitmap bitmap in galleryBitmaps )
                {
                    bitmap.Recycle();
                }
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the title-bar views are
        /// updated through RunOnUiThread.
        /// </summary>
        void OnTimerEvent( Object sender, EventArgs e )
        {
            //Every 10 seconds this will fire, update time and battery on title bar
            RunOnUiThread( () => newTitleBar.updateTimeandBattery() );
        }
    }

    /// <summary>
    /// Holds the list it is given by reference, so Count and GetView follow later changes to that
    /// list. Grid positions index straight into photoBitmaps, and GetItem and GetItemId carry no
    /// data.
    /// </summary>
    public class ImageAdapter : BaseAdapter
    {
        private readonly Context context;
        public System.Collections.Generic.List<Android.Graphics.Bitmap> photoBitmaps = new System.Collections.Generic.List<Android.Graphics.Bitmap>();

        public ImageAdapter( Context c, System.Collections.Generic.List<Android.Graphics.Bitmap> bitmaps )
        {
            context = c;
            photoBitmaps = bitmaps;
        }

        public override int Count
        {
            get { return photoBitmaps.Count; }
        }

        public override Java.Lang.Object GetItem( int position )
        {
            // could wrap image in a Java.Lang.Object
            // if we wanted
            return null;
        }

        public override long GetItemId( int position )
        {
            return 0;
        }

        // create an image view for each item referenced by the adapter
        public override Android.Views.View GetView( int position, Android.Views.View convertView, ViewGroup parent )
        {
            ImageView imageView;
            // The grid passes back an earlier view as convertView while scrolling. Only new views
            // get the 150x150 size, the center crop and the 10-pixel padding; reused ones just get
            // a new bitmap.
            if( convertView == null )
            {
                // create the image view
                imageView = new ImageView( context );
                imageView.LayoutParameters = new AbsListView.LayoutParams( 150, 150 );
                imageView.SetScaleType( ImageView.ScaleType.CenterCrop );
                imageView.SetPadding( 10, 10, 10, 10 );
            }
            else
            {
                imageView = (ImageView) convertView;
            }

            imageView.SetImageBitmap( photoBitmaps[position] );
            return imageView;
        }
    }

    /// <summary>
    /// Obsolete makes the compiler warn wherever this class is used; the dialog shows the photo
    /// feature's state with a single Back button.
    /// </summary>
    [Obsolete]
    public class PhotoInfoFragment : DialogFragment
    {
        private TextView tvPhotoLockedOrUnlocked;
        private Button btnPassportBack;

        public static PhotoInfoFragment NewInstance()
        {
            var frag1 = new PhotoInfoFragment();

            return frag1;
        }

        public override Android.App.Dialog OnCreateDialog( Android.OS.Bundle savedInstanceState )
        {
            base.OnCreate( savedInstanceState );

            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder( Activity, Android.Resource.Style.ThemeMaterialLightDialogAlert );
            Android.Views.LayoutInflater inflater = Activity.LayoutInflater;

            Android.Views.View view = inflater.Inflate( Resource.Layout.fragment_photo_info, null );

            if( view != null )
            {
                tvPhotoLockedOrUnlocked = view.FindViewById<TextView>( Resource.Id.tvPhotoLockedOrUnlocked );
                // Feature_Photos is compared with true and with false separately, so a value that
                // is neither falls through to the third text.
                if( HomeActivity.Feature_Photos == true )
                {
                    tvPhotoLockedOrUnlocked.Text = "This feature is unlocked.";
                }
                else if( HomeActivity.Feature_Photos == false )
                {
                    tvPhotoLockedOrUnlocked.Text = "This feature is currently locked.";
                }
                else
                {
                    tvPhotoLockedOrUnlocked.Text = "This feature is unknown.";
                }

                builder.SetView( view );

                builder.SetNegativeButton( "Back", HandleNegativeButtonClick );
            }

            Android.App.AlertDialog alertDialog2 = builder.Create();

            return alertDialog2;
        }

        private void HandlePositiveButtonClick( object sender, DialogClickEventArgs e )
        {
            AlertDialog d = (AlertDialog) sender;

            d.Dismiss();
        }

        private void HandleNegativeButtonClick( object sender, DialogClickEventArgs e )
        {
            AlertDialog d = (AlertDialog) sender;

            d.Dismiss();
        }
    }
}
