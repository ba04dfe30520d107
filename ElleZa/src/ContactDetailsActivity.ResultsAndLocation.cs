/*
 * Handles results returned by activities this screen started (customer edits, camera photos,
 * passport data and a Wi-Fi check) and holds the activity's scan, counter and icon-id state. Each
 * camera result follows one path: ask the media scanner to index the file, delete gallery images
 * not in GalleryList, write a resized copy, then insert or update a Photo row. When the device's
 * NetConnect setting parses as true, it also uploads the photo on a background Task that stores a
 * PhotoToServer row if the upload fails. It also picks a fine-accuracy location provider and keeps
 * the latest fix as a "lat,long" string until a fix is more accurate than 10 metres. Helpers
 * produce random strings, SHA digests written as decimal text, and hex checks for raw scan data.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Android.OS;
using Android.App;
using Android.Net;
using Android.Net.Wifi;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using Android.Database;
using Android.Provider;
using Android.Views.InputMethods;
using static Android.Provider.MediaStore;
using System.Timers;
using static Android.Graphics.Bitmap;
using System.Drawing;
using Android.Util;
using Float = Java.Lang.Float;
using Size = System.Drawing.Size;
using File = Java.IO.File;
using Uri = Android.Net.Uri;
using Bitmap = Android.Graphics.Bitmap;
using System.ServiceModel;
using Android.Graphics.Drawables;
using Android.Locations;
using System.Net.Http;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using AamvaHandler;
using System.Net.Http.Headers;
using Android.Text;
using Auth0.OidcClient;
using SQLite.Net;
using System.Collections;
using Firebase.Messaging;
using Android.Media;
using Android.Runtime;
using View = Android.Views.View;

namespace ElleZa
{
	public partial class ContactDetailsActivity : Activity, View.IOnTouchListener, View.IOnClickListener, ILocationListener
	{
		public DateTime earliestPossibleTime = new DateTime(2022, 8, 26, 0, 0, 0);
		public static readonly EndpointAddress EndPoint = new EndpointAddress("https://scanservice.example/IDScanService.svc");
		/// <summary>
		/// These rectangles are public, static and mutable, so a change made through any instance
		/// affects all of them. The portrait and 2D variants currently hold the same values.
		/// </summary>
		public static RectangleF RECT_LANDSCAPE_1D = new RectangleF(6, 20, 88, 60);
		public static RectangleF RECT_LANDSCAPE_2D = new RectangleF(20, 6, 60, 88);
		public static RectangleF RECT_PORTRAIT_1D = new RectangleF(20, 6, 60, 88);
		public static RectangleF RECT_PORTRAIT_2D = new RectangleF(20, 6, 60, 88);
		public static RectangleF RECT_FULL_1D = new RectangleF(6, 6, 88, 88);
		public static RectangleF RECT_FULL_2D = new RectangleF(20, 6, 60, 88);
		public static RectangleF RECT_DOTCODE = new RectangleF(30, 20, 40, 60);
		private static string SCAN_ACTION = "scan.rcv.message";

		/// <summary>
		/// These are static, so the last raw and readable scan text is shared across every instance
		/// of the activity.
		/// </summary>
		public static string currentRawData = "";
		public static string currentReadableData = "";

		private static bool FakeID = false;

		/// <summary>
		/// Timestamps are written as zero-padded year-month-day followed by 24-hour time, so the
		/// text sorts in time order. Every Photo row written here uses this format.
		/// </summary>
		public static string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";

		private bool laser = false;

		public bool connectedToNetwork = false;

		/// <summary>
		/// Picture slot (1 or 2) that started the camera. The camera result cases read it to choose
		/// userPic1 or userPic2 and to pick which stored Photo row to replace.
		/// </summary>
		private int senderID = 0;

		public DateTime lastScanTime = new DateTime(2000, 1, 1);
		public bool pauseContinuiousScanning = false;
		public bool keyScanning = false;
		private bool doNotSaveData = false;
		public int volume = 100;
		/// <summary>
		/// Display names of the media-store images recorded by FillPhotoList. FillNewPhotoList
		/// treats any image whose name is not in this list as new.
		/// </summary>
		public List<String> GalleryList = new List<String>();

		/// <summary>
		/// Holds the latest fix as latitude,longitude with six decimals, or a failure message.
		/// OnLocationChanged writes it.
		/// </summary>
		private String currentLocationString = "";

		public bool transferTaskRunning = false;

		private int maxTransferCount = 0;
		private int currentTransferCount = 0;

		public int networkImageCount = 0;

		public bool alcoholEnabled = true;
		public bool tobaccoEnabled = true;

		public int dataToBeSentToServer = 0;

		public static int CurrentIDSentryResult = -2;

		public bool editable = false;

		public int CurrentFreeDailyScans = 0;
		public int MaxDailyScans = 10;
		public int ExtraScansTotal = 0;

		/// <summary>
		/// Drawable resource ids for status icons, which stay 0 until assigned. Case 5399 passes
		/// the sentry blue or grey id to SetImageResource.
		/// </summary>
		public int alcoholOKDrawable = 0;
		public int alcoholNotDrawable = 0;
		public string alcoholType = "Alcohol";

		public int tobaccoOKDrawable = 0;
		public int tobaccoNotDrawable = 0;
		public string tobaccoType = "Tobacco";

		public int sentryBlueDrawable = 0;
		public int sentryGreenDrawable = 0;
		public int sentryRedDrawable = 0;
		public int sentryYellowDrawable = 0;
		public int sentryGreyDrawable = 0;

		public int api_new_customer_Drawable = 0;
		public int api_returning_customer_Drawable = 0;
		public int api_not_sent_Drawable = 0;

		public int grandfatherClauseDrawable = 0;

		public string ReadStatus = "";

		bool activityDestroyed = false;

		private int scansToServerCount = 0;
		private int customersToServerCount = 0;
		private int tagsToServerCount = 0;
		private int emailsToServerCount = 0;
		private int photosToServerCount = 0;
		private int quantitiesToServerCount = 0;
		private int questionnaireResponsesToServerCount = 0;

		private bool firstRun = true;

		bool photoScan = false;
		bool photoScanInProgress = false;
		public int numberOfSHAIterations = 1000;
		public int SHAKeyLength = 64;

		private bool doRfid = false;


		/// <summary>
		/// These bitmaps are filled from a passport result only when the device settings enable
		/// face or full-image saving.
		/// </summary>
		Bitmap passportPhotoFace = null;
		Bitmap passportPhotoFull = null;
		bool manualEntryCalled = false;

		ScanReceiver mScanReceiver = new ScanReceiver();

		private int timesStoppedCounter = 0;

		private int Measuredwidth = 0;
		private int Measuredheight = 0;

		private bool isNetConnected = false;

		/// <summary>
		/// Dispatches on the request code the activity was started with. Codes without a case do
		/// nothing after the base call.
		/// </summary>
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			switch (requestCode)
			{
				// FirstUser and Ok both load the returned intent into the form; the only
				// difference is the fifth argument, false for FirstUser and true for Ok. Any other
				// result does nothing.
				case 3441:
					if (resultCode == Result.FirstUser)
					{
						loadDataFromXMLintoForm("", false, true, data, false, null, null);
					}
					else if (resultCode == Result.Ok)
					{
						loadDataFromXMLintoForm("", false, true, data, true, null, null);
					}
					break;

				case 5399:
					// This case ignores resultCode. It reads the Wi-Fi level again and shows the
					// blue sentry icon only when the level is non-zero, IDSentry is enabled and
					// saving is allowed; otherwise it shows grey.
					int connectResult = Utils.GetWifiLevel((WifiManager)GetSystemService(WifiService));

					if ((connectResult != 0 && newDevice.IDSentryEnabled) && !doNotSaveData)
						ContactDetailsActivity.thisActivity.sentryIcon.SetImageResource(ContactDetailsActivity.thisActivity.sentryBlueDrawable);
					else
						ContactDetailsActivity.thisActivity.sentryIcon.SetImageResource(ContactDetailsActivity.thisActivity.sentryGreyDrawable);
					break;

				// Only edits a customer that already has an ID. The ORM update writes the object;
				// the SQL statement then writes all fields to the customer's scans.
				case 842:
					if (resultCode == Result.Ok)
					{
						if (this.newCustStatus != null && (!String.IsNullOrEmpty(this.newCustStatus.CustomerID)))
						{

							// GetStringExtra returns null for a missing extra, and that null is
							// written to both the object and the Customer table.
							string DLNumber = data.GetStringExtra("DLNumber");
							string State = data.GetStringExtra("State");
							string MNName = data.GetStringExtra("MiddleName");
							string Gender = data.GetStringExtra("Sex");
							string Address = data.GetStringExtra("Address");
							string City = data.GetStringExtra("City");
							string Zip = data.GetStringExtra("Zip");

                            newCustStatus.DLNumber = DLNumber;
							newCustStatus.State = State;
							newCustStatus.Middle = MNName;
							newCustStatus.Sex = Gender;
							newCustStatus.Address1 = Address;
							newCustStatus.City = City;
							newCustStatus.Zip = Zip;

                            HomeActivity.dbConnection.Update(newCustStatus);

							HomeActivity.dbConnection.Execute("UPDATE Customer SET DLNumber = ?, State= ?, Middle= ?, Sex= ?, Address1 = ?, City = ?, Zip = ? Where CustomerID= ?", DLNumber, State, MNName, Gender, Address, City, Zip, this.newCustStatus.CustomerID);

							SetText(Resource.Id.dl_number, DLNumber);
							SetText(Resource.Id.State, State);
							SetText(Resource.Id.gender, Gender);
							SetText(Resource.Id.address, Address);
							SetText(Resource.Id.dl_city, City);
							SetText(Resource.Id.dl_zip, Zip);
						}
					}
					break;

				//take picture 1
				case 55:
					if (resultCode == Result.Ok)
					{
						// Asks the media scanner to index the captured file, so it appears in the
						// media store that FillNewPhotoList queries.
						Intent mediaScannerIntent = new Intent(Android.Content.Intent.ActionMediaScannerScanFile);
						Uri contentUri = Uri.FromFile(App._file);
						mediaScannerIntent.SetData(contentUri);
						SendBroadcast(mediaScannerIntent);

						// Deletes from storage each media-store image whose name is not in
						// GalleryList. The returned list of names is discarded.
						FillNewPhotoList();

						string filename = string.Format("{0}.jpg", "most_recent_pic");
						string full_filepath = App._dir + File.Separator + filename;
						// ResizeImage does nothing if most_recent_pic.jpg already exists in
						// App._dir. Otherwise it may shrink the photo and move the smaller file
						// over App._file.Path.
						ResizeImage(App._file.Path, full_filepath, 800, 1200);

						try
						{
							//save picture to db
							Photo newPhoto = new Photo(0, ContactDetailsActivity.thisActivity.newCustStatus.CustomerID, DateTime.Now.ToString(dateTimeFormat), App._subdir + File.Separator + App._file.Name, "", "");
							HomeActivity.dbConnection.Insert(newPhoto);
						}
						catch (System.Exception e)
						{
							Toast.MakeText(this, e.Message, ToastLength.Long).Show();
						}

						// NetConnect is stored as text. Boolean.Parse accepts true or false in any
						// case with surrounding whitespace, and throws on null or any other text.
						if (Boolean.Parse(newDevice.NetConnect))
						{
							// The async lambda runs on the thread pool, and task.Start returns at
							// once because nothing awaits the task. Toasts are sent back to the UI
							// thread with RunOnUiThread.
							var task = new Task(async () => {
								try 
								{
									SendDataToServer sendData = new SendDataToServer(ContactDetailsActivity.thisActivity.newDevice.NetAddress, ContactDetailsActivity.thisActivity.newDevice.NetLog, ContactDetailsActivity.thisActivity.newDevice.NetKey);
									PhotoToServer pts = new PhotoToServer(ContactDetailsActivity.thisActivity.newCustStatus.CustomerID, App._subdir + File.Separator + App._file.Name, newDevice.NetLog, "", System.DateTime.Now);

									Android.Graphics.Bitmap bitmapToSend = global::Android.Graphics.BitmapFactory.DecodeFile(App._dir + File.Separator + App._subdir + File.Separator + App._file.Name);

									try 
									{
										// Success requires responseSuccess and a response that
										// deserializes into PhotoReturnObject. A parse error, a
										// false flag or an exception during the upload each insert
										// pts locally. An exception before the upload
										// (constructing the sender or decoding the file) only
										// shows a toast.
										await sendData.UploadBitmapAsync(bitmapToSend, pts);

										if (sendData.responseSuccess)
										{
											try 
											{
												ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Photo successfully sent to server", ToastLength.Short).Show());
												PhotoReturnObject deserializedProduct = JsonConvert.DeserializeObject<PhotoReturnObject>(sendData.ResponseFromServer);
											}
											catch (System.Exception e) 
											{
												ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 1: " + e.Message, ToastLength.Short).Show());
												HomeActivity.dbConnection.Insert(pts);
											}
										}
										else 
										{
											ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 2: ", ToastLength.Short).Show());
											HomeActivity.dbConnection.Insert(pts);
										}
									}
									catch (System.Exception e) 
									{
										Log.Error(e.Message, e.Message.ToString());
										ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 3: ", ToastLength.Short).Show());
										HomeActivity.dbConnection.Insert(pts);
									}
								}
								catch (System.Exception e) 
								{
									Log.Error(e.Message, e.Message.ToString());
									ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 4: ", ToastLength.Short).Show());
								}
							});

							task.Start();
						}

						//set picture 1 from camera
						var height = Resources.DisplayMetrics.HeightPixels;
						var width = userPic1.Height;
						App.bitmap = BitmapHelpers.LoadAndResizeBitmap(App._file.Path, width, height);
						if (App.bitmap != null)
						{
							if (senderID == 1)
							{
								userPic1.SetImageBitmap(App.bitmap);
								// After a picture is set, tapping the slot shows it instead of
								// starting the camera. Removing TakeAPicture first keeps both
								// handlers from firing.
								userPic1.Click -= TakeAPicture;
								userPic1.Click += ShowAPicture;
							}
							else if (senderID == 2)
							{
								userPic2.SetImageBitmap(App.bitmap);
								userPic2.Click -= TakeAPicture;
								userPic2.Click += ShowAPicture;
							}
							// Clearing the shared App.bitmap and calling GC.Collect drop this
							// method's reference once the ImageView holds the bitmap.
							App.bitmap = null;
						}

						GC.Collect();
					}
					else
						Toast.MakeText(this, "Photo not saved. After taking picture, press checkmark to save photo.", ToastLength.Short).Show();
					break;

				//take picture 2
				case 65:
					if (resultCode == Result.Ok)
					{
						Intent mediaScannerIntent = new Intent(Android.Content.Intent.ActionMediaScannerScanFile);
                        Uri contentUri = Uri.FromFile(App._file);
						mediaScannerIntent.SetData(contentUri);
						SendBroadcast(mediaScannerIntent);

						FillNewPhotoList();

						string filename = string.Format("{0}.jpg", "most_recent_pic");
						string full_filepath = App._dir + File.Separator + filename;

						ResizeImage(App._file.Path, full_filepath, 800, 1200);

						// This case replaces an existing photo instead of adding one. It loads the
						// customer's Photo rows, rewrites the chosen row in place, keeping its id,
						// scan id, type and encoding, and then deletes the old file.
						List<Photo> p = HomeActivity.dbConnection.Table<Photo>().Where(v => v.CustomerID.Equals(this.newCustomerScan.CustomerID)).ToList();

						string photoFilename2 = "";
						int photoId2 = 0;

						// Slot 1, or any slot when the customer has exactly one photo, takes the
						// first row; slot 2 takes the second row. If the needed row is missing,
						// ElementAt throws. If senderID is neither 1 nor 2 and there are several
						// rows, nothing is updated and photoFilename2 stays empty.
						if (senderID == 1 || p.Count() == 1)
						{
							photoFilename2 = p.ElementAt(0).PhotoFilename;
							photoId2 = p.ElementAt(0).PhotoId;

							Photo newPhoto = new Photo(p.ElementAt(0).ScanId, p.ElementAt(0).CustomerID, DateTime.Now.ToString(dateTimeFormat), App._subdir + File.Separator + App._file.Name, p.ElementAt(0).PhotoType, p.ElementAt(0).Encode);
							// Copying the existing PhotoId makes Update overwrite that row rather
							// than match nothing.
							newPhoto.PhotoId = photoId2;
							HomeActivity.dbConnection.Update(newPhoto);
						}
						else if (senderID == 2)
						{
							photoFilename2 = p.ElementAt(1).PhotoFilename;
							photoId2 = p.ElementAt(1).PhotoId;

							Photo newPhoto = new Photo(p.ElementAt(1).ScanId, p.ElementAt(1).CustomerID, DateTime.Now.ToString(dateTimeFormat), App._subdir + File.Separator + App._file.Name, p.ElementAt(1).PhotoType, p.ElementAt(1).Encode);
							newPhoto.PhotoId = photoId2;
							HomeActivity.dbConnection.Update(newPhoto);
						}

						// The old file is resolved under App._dir from the relative path that was
						// stored before the update.
						File myFile = new File(App._dir, photoFilename2);
						myFile.Delete();

						if (Boolean.Parse(newDevice.NetConnect))
						{
							var task2 = new Task(async () => {
								try {
									SendDataToServer sendData = new SendDataToServer(ContactDetailsActivity.thisActivity.newDevice.NetAddress, ContactDetailsActivity.thisActivity.newDevice.NetLog, ContactDetailsActivity.thisActivity.newDevice.NetKey);
									PhotoToServer pts = new PhotoToServer(ContactDetailsActivity.thisActivity.newCustStatus.CustomerID, App._subdir + File.Separator + App._file.Name, newDevice.NetLog, "", System.DateTime.Now);

									Android.Graphics.Bitmap bitmapToSend = global::Android.Graphics.BitmapFactory.DecodeFile(App._dir + File.Separator + App._subdir + File.Separator + App._file.Name);

									try {
										await sendData.UploadBitmapAsync(bitmapToSend, pts);

										if (sendData.responseSuccess) {
											try {
												 ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Photo successfully sent to server", ToastLength.Short).Show());

												 PhotoReturnObject deserializedProduct = JsonConvert.DeserializeObject<PhotoReturnObject>(sendData.ResponseFromServer);
											}
											catch (System.Exception e) {
												ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 1: " + e.Message, ToastLength.Short).Show());
												HomeActivity.dbConnection.Insert(pts);
											}
										}
										else {
											ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 2: ", ToastLength.Short).Show());
											HomeActivity.dbConnection.Insert(pts);
										}
									}
									catch (System.Exception e) {
										Log.Error(e.Message, e.Message.ToString());
										ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 3: ", ToastLength.Short).Show());
										HomeActivity.dbConnection.Insert(pts);
									}
								}
								catch (System.Exception e) {
									Log.Error(e.Message, e.Message.ToString());
									ContactDetailsActivity.thisActivity.RunOnUiThread(() => Toast.MakeText(ContactDetailsActivity.thisActivity, "Picture not sent 3: ", ToastLength.Short).Show());
								}
							});

							task2.Start();
						}

						//set picture 2 from camera
						var height = Resources.DisplayMetrics.HeightPixels;
						var width = userPic1.Height;
						App.bitmap = BitmapHelpers.LoadAndResizeBitmap(App._file.Path, width, height);
						if (App.bitmap != null)
						{
							// Unlike case 55, the click handlers are not changed here.
							if (senderID == 1)
								userPic1.SetImageBitmap(App.bitmap);
							else if (senderID == 2)
								userPic2.SetImageBitmap(App.bitmap);

							App.bitmap = null;
						}

						GC.Collect();
					}
					else
						Toast.MakeText(this, "Photo not saved. After taking picture, press checkmark to save photo.", ToastLength.Short).Show();
					break;

				//free scan
				case 75:
					if (resultCode == Result.Ok)
					{
						Intent mediaScannerIntent = new Intent(Android.Content.Intent.ActionMediaScannerScanFile);
						Uri contentUri = Uri.FromFile(App._file);
						mediaScannerIntent.SetData(contentUri);
						SendBroadcast(mediaScannerIntent);

						FillNewPhotoList();

						string filename = string.Format("{0}.jpg", "most_recent_pic");
						// This case writes no database row. The resized copy goes to
						// App._freepicdir, and the newest file in DCIM/Camera is then deleted.
						string full_filepath = App._freepicdir + File.Separator + filename;

						ResizeImage(App._file.Path, full_filepath, 800, 1200);

						deleteLastFromDCIM();

						GC.Collect();
					}
					else
						Toast.MakeText(this, "Photo not saved. After taking picture, press checkmark to save photo.", ToastLength.Short).Show();
					break;
				case 5211:
					// This case does not check resultCode. A null data intent throws inside the
					// try block and ends as "Unsuccessful scan."
					if (!sm.IsScanOpened)
						sm.OpenScan();

					try
					{
						PassportData passportData = new PassportData();

						passportData.FirstName = data.GetStringExtra("FirstName");
						passportData.MiddleName = data.GetStringExtra("MiddleName");
						passportData.LastName = data.GetStringExtra("LastName");
						passportData.DateOfBirth = data.GetStringExtra("DateOfBirth");
						passportData.ExpirationDate = data.GetStringExtra("ExpirationDate");
						passportData.DateOfIssue = data.GetStringExtra("DateOfIssue");
						passportData.Sex = data.GetStringExtra("Sex");
						passportData.Nationality = data.GetStringExtra("Nationality");
						passportData.PassportNumber = data.GetStringExtra("PassportNumber");
						passportData.PlaceOfIssue = data.GetStringExtra("PlaceOfIssue");
						passportData.DocumentClassCode = data.GetStringExtra("DocumentClassCode");

						if (newDevice.SaveMRZFace)
						{
							// A missing or empty byte array leaves passportPhotoFace unchanged.
							byte[] bytes = data.GetByteArrayExtra("PortraitByteArray");
							if (bytes != null && bytes.Length > 0)
							{
								passportPhotoFace = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
							}
						}

						if (newDevice.SaveMRZEntirePic)
						{
							string mrzImageLocation = data.GetStringExtra("ImageLocation");
							passportPhotoFull = BitmapFactory.DecodeFile(mrzImageLocation);
						}

						int temp = 0;
						// Age is set only if the extra parses as an integer; a null or non-numeric
						// value leaves it unset.
						bool res = Int32.TryParse(data.GetStringExtra("Age"), out temp);
						if (res)
							passportData.Age = temp;

						// The data reaches the form only if it has a first name or a last name.
						if (!String.IsNullOrEmpty(passportData.FirstName) || !String.IsNullOrEmpty(passportData.LastName))
						{
							loadDataFromXMLintoForm("", false, false, null, false, null, passportData);
						}
						else
						{
							Toast.MakeText(this, "Unsuccessful scan.", ToastLength.Short).Show();
						}
					}
					catch (System.Exception e)
					{
						Log.Error(e.Message, e.Message.ToString());
						Toast.MakeText(this, "Unsuccessful scan.", ToastLength.Short).Show();
					}
					break;
			}
		}

		/// <summary>
		/// Returns true only when the most recently modified file in DCIM/Camera is found and
		/// deleted. A missing folder or an empty listing makes files[0] fail, and the catch returns
		/// false. When modification times tie, the file listed earlier is kept.
		/// </summary>
		private bool deleteLastFromDCIM()
		{
			bool res = false;
			try
			{
				File directory = new Java.IO.File(Android.OS.Environment.ExternalStorageDirectory + File.Separator + "DCIM/Camera");
				File[] files = directory.ListFiles();
				File lastModifiedFile = files[0];
				for (int i = 1; i < files.Length; i++)
				{
					if (lastModifiedFile.LastModified() < files[i].LastModified())
					{
						lastModifiedFile = files[i];
					}
				}
				res = lastModifiedFile.AbsoluteFile.Delete();
				return res;
			}
			catch (System.Exception)
			{
				return res;
			}
		}

		/// <summary>
		/// Writes a scaled copy to targetFile, then File.Replace moves it over sourceFile with no
		/// backup. The source ends up shrunk and targetFile no longer exists. Nothing happens if
		/// targetFile already exists or sourceFile is missing.
		/// </summary>
		public static void ResizeImage(string sourceFile, string targetFile, float maxWidth, float maxHeight)
		{
			if (System.IO.File.Exists(targetFile) == false && System.IO.File.Exists(sourceFile))
			{
				BitmapFactory.Options options = new BitmapFactory.Options
				{
					InJustDecodeBounds = false,
					InPurgeable = true,
				};

				using (Bitmap originalImage = BitmapFactory.DecodeFile(sourceFile, options))
				{
					if (originalImage != null)
					{
						// originalSize holds the bitmap height in Width and the width in Height,
						// and CreateScaledBitmap takes height then width, so the output keeps the
						// source orientation. Example: a 3000-wide by 4000-high image gives ratio
						// = min(800/4000, 1200/3000) = 0.2, so the output is 600 by 800.
						Size originalSize = new Size((int)originalImage.GetBitmapInfo().Height, (int)originalImage.GetBitmapInfo().Width);

						float ratio = System.Math.Min(maxWidth / originalSize.Width, maxHeight / originalSize.Height);

						string directoryName = System.IO.Path.GetDirectoryName(targetFile);
						if (System.IO.Directory.Exists(directoryName) == false)
							System.IO.Directory.CreateDirectory(directoryName);

						// Images that need less than a 10% reduction, such as a ratio of 0.95, are
						// not touched: no file is written and the source keeps its size.
						if (ratio < 0.9)
						{
							int width = (int)(ratio * originalSize.Width);
							int height = (int)(ratio * originalSize.Height);

							using (Bitmap bitmap = Bitmap.CreateScaledBitmap(originalImage, height, width, true))
							{

								using (Stream fileStream = System.IO.File.Create(targetFile))
								{
									// File names ending in png, in any case, are saved as lossless
									// PNG; all others are saved as JPEG at quality 90.
									if (targetFile.ToLower().EndsWith("png"))
										bitmap.Compress(Bitmap.CompressFormat.Png, 100, fileStream);
									else
										bitmap.Compress(Bitmap.CompressFormat.Jpeg, 90, fileStream);

									fileStream.Close();
								}
								bitmap.Recycle();

								System.IO.File.Replace(targetFile, sourceFile, null);
							}

						}

						originalImage.Recycle();
					}
				}
			}
		}

		/// <summary>
		/// Each character is drawn on its own from 62 letters and digits. A length of 0 returns an
		/// empty string, and a negative length makes Enumerable.Repeat throw.
		/// </summary>
		public static string RandomString(int length)
		{
			Random random = new Random();
			const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
			return new string(Enumerable.Repeat(chars, length)
			  .Select(s => s[random.Next(s.Length)]).ToArray());
		}

		/// <summary>
		/// Hashes the string's bytes in Encoding.Default and joins each hash byte's decimal value
		/// with no padding or separator, so the output length varies. For example, bytes 7 and 200
		/// give "7200".
		/// </summary>
		private static string GetSHA1HashData(string data)
		{
			SHA1 sHA = SHA1.Create();
			byte[] hashData = sHA.ComputeHash(Encoding.Default.GetBytes(data));
			StringBuilder returnValue = new StringBuilder();
			for (int i = 0; i < hashData.Length; i++)
			{
				returnValue.Append(hashData[i].ToString());
			}
			return returnValue.ToString();
		}

		/// <summary>
		/// Uses the same scheme as GetSHA1HashData over the 64-byte SHA-512 digest, so the result
		/// is 64 to 192 digits long.
		/// </summary>
		private static string GetSHA512HashData(string data)
		{
			SHA512 sHA = SHA512.Create();
			byte[] hashData = sHA.ComputeHash(Encoding.Default.GetBytes(data));
			StringBuilder returnValue = new StringBuilder();
			for (int i = 0; i < hashData.Length; i++)
			{
				returnValue.Append(hashData[i].ToString());
			}
			return returnValue.ToString();
		}

		/// <summary>
		/// It picks the first enabled provider that meets fine accuracy. If none exist, no
		/// location updates are requested.
		/// </summary>
		private void InitializeLocationManager()
		{
			_locationManager = (LocationManager)GetSystemService(LocationService);
			Criteria criteriaForLocationService = new Criteria
			{
				Accuracy = Accuracy.Fine
			};
			IList<string> acceptableLocationProviders = _locationManager.GetProviders(criteriaForLocationService, true);

			if (acceptableLocationProviders.Any())
			{
				_locationProvider = acceptableLocationProviders.First();
			}
			else
			{
				_locationProvider = string.Empty;
			}
			// This toast appears even when no provider was found.
			Toast.MakeText(this, "Initializing Location (approx. 30 seconds)", ToastLength.Long).Show();
			if (!string.IsNullOrEmpty(_locationProvider))
				_locationManager.RequestLocationUpdates(_locationProvider, 1000, 1, this);
		}


		/// <summary>
		/// If nothing has focus, a new unattached View supplies the window token, and that token is
		/// null.
		/// </summary>
		private void HideKeyboard()
		{
			var inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
			var localView = CurrentFocus;

			if (localView == null)
				localView = new View(this);

			inputMethodManager.HideSoftInputFromWindow(localView.WindowToken, HideSoftInputFlags.None);
		}

		/// <summary>
		/// Keeps listening until a fix reports accuracy under 10 m. The first such fix removes this
		/// listener, so later movement no longer updates currentLocationString.
		/// </summary>
		public void OnLocationChanged(Location location)
		{
			_currentLocation = location;

			if (_currentLocation == null)
			{
				currentLocationString = "Unable to determine location.";
			}
			else
			{
				currentLocationString = string.Format("{0:f6},{1:f6}", _currentLocation.Latitude, _currentLocation.Longitude);
			}

			if (_currentLocation.Accuracy < 10)
			{
				Toast.MakeText(this, "Location Initialized", ToastLength.Long).Show();
				_locationManager.RemoveUpdates(this);
			}
		}

		/// <summary>
		/// Asks for up to 10 addresses at the stored fix and returns the first, or null if the list
		/// is empty. _currentLocation must already be set.
		/// </summary>
		private async Task<Address> ReverseGeocodeCurrentLocation()
		{
			Geocoder geocoder = new Geocoder(this);
			IList<Address> addressList =
					await geocoder.GetFromLocationAsync(_currentLocation.Latitude, _currentLocation.Longitude, 10);

			Address address = addressList.FirstOrDefault();
			return address;
		}

		/// <summary>
		/// ILocationListener requires these provider and status callbacks; they do nothing here.
		/// </summary>
		public void OnProviderDisabled(string provider)
		{
		}

		public void OnProviderEnabled(string provider)
		{
		}

		public void OnStatusChanged(string provider, Availability status, Bundle extras)
		{
		}

		/// <summary>
		/// The 4000-character limit is checked before spaces are removed. After that, the result is
		/// true for any hex string: "ab 12" becomes "ab12" and passes, while "xyz" fails.
		/// </summary>
		private bool ValidateRAWData(string RAW)
		{
			if (RAW.Length > 4000)
				return false;
			else
			{
				bool isHexCodeFormat = false;
				if (RAW.Contains(' '))
					RAW = RAW.Replace(" ", "");

				if (!ContactDetailsActivity.IsHex(RAW))
					return false;
				else
				{
					if (RAW.StartsWith("25") && RAW.EndsWith("3F") && RAW.Length <= 648 && Divider.Divide3(Utils.HexStringToByteArray(RAW)) == 0)
					{
						isHexCodeFormat = true;
					}
					else if (RAW.Length <= 4000)
					{
						isHexCodeFormat = true;
					}
					return isHexCodeFormat;
				}
			}
		}

		/// <summary>
		/// Accepts only ASCII 0-9, a-f and A-F. An empty string returns true because All holds on
		/// no characters.
		/// </summary>
		public static bool IsHex(string text)
		{
			return text.All(c => ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F')));
		}

		/// <summary>
		/// Records the display name of each external media-store image in GalleryList. If the URI
		/// or the cursor is null, the list stays empty after Clear.
		/// </summary>
		private void FillPhotoList()
		{
			GalleryList.Clear();
			string[] projection = { MediaStore.Images.Media.InterfaceConsts.DisplayName };
			ICursor cursor = null;

			var uri = MediaStore.Images.Media.ExternalContentUri;
			if (uri != null)
			{
				cursor = ManagedQuery(uri, projection, null, null, null);
			}

			if (cursor != null) if (cursor.MoveToFirst()) do GalleryList.Add(cursor.GetString(0)); while (cursor.MoveToNext());
		}

		/// <summary>
		/// Deletes the file behind each media-store image whose display name is not in GalleryList
		/// and returns those names. Matching is by name only, so a new image with an old name is
		/// kept.
		/// </summary>
		private List<String> FillNewPhotoList()
		{
			List<String> NewGalleryList = new List<String>();

			string[] projection = { MediaStore.Images.Media.InterfaceConsts.DisplayName, MediaStore.Images.Media.InterfaceConsts.Data };
			ICursor cursor = null;

			var uri = MediaStore.Images.Media.ExternalContentUri;
			if (uri != null)
			{
				cursor = ManagedQuery(uri, projection, null, null, null);
			}

			if (cursor != null)
				if (cursor.MoveToFirst())
				{
					do
					{
						if (!GalleryList.Contains(cursor.GetString(0)))
						{
							int dataColumnIndex = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Data);
							string filePath = cursor.GetString(dataColumnIndex);

							File file = new File(filePath);
							if (file.Exists())
							{
								file.Delete();
							}

							NewGalleryList.Add(cursor.GetString(0));
						}
					} while (cursor.MoveToNext());
				}
			return NewGalleryList;
		}

		/// <summary>
		/// Both alert helpers set the error icon and store that drawable in previousDrawable before
		/// showing the toast.
		/// </summary>
		private void ShowNotConnectedAlert1()
		{
			ivAlert.SetImageResource(Resource.Drawable.ic_error_black);
			previousDrawable = ivAlert.Drawable;
			Toast.MakeText(this, "Not Connected to Network", ToastLength.Short).Show();
		}

		private void ShowNotConnectedAlert2()
		{
			ivAlert.SetImageResource(Resource.Drawable.ic_error_black);
			previousDrawable = ivAlert.Drawable;
			Toast.MakeText(this, "Not Connected to Network", ToastLength.Short).Show();
		}

	}
}
