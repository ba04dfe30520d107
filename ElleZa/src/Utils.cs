/*
 * Static helpers for converting between hex text, bytes and strings, plus a salted PBKDF2 string
 * hash, a Wi-Fi signal level reading and a check for a permission the user blocked. The two
 * test-data methods return spaced hex strings in the format HexStringToByteArray reads, and
 * ByteArrayToHexString writes that same format back.
 */
using Android.Content;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace ElleZa
{
    class Utils
    {
        /// <summary>
        /// Constant space-separated hex byte string for testing; HexStringToByteArray turns it into
        /// bytes.
        /// </summary>
        public static String GetPDFTestRAWData()
        {
            return "40 0A 1C 0D 41 41 4D 56 41 33 36 30 30 31 30 30 31 44 4C 30 30 31 32 33 34 35 36 44 4C 0A 44 41 41 54 4F 4B 45 4E 57 4F 52 4B 53 40 54 4F 4D 40 54 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 0A 44 41 47 34 34 20 45 20 39 39 54 48 20 53 54 20 41 50 54 20 39 30 31 0A 44 41 49 4E 45 57 20 59 4F 52 4B 20 20 20 20 20 20 20 0A 44 41 4A 4E 59 0A 44 41 4B 31 30 31 32 38 20 20 20 20 20 20 0A 44 41 51 33 36 32 38 33 32 35 31 32 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 0A 20 44 42 42 31 39 38 37 30 38 30 32 0A 44 42 44 32 30 30 30 31 30 30 34 0A 44 42 41 32 30 31 33 30 35 30 37 0A 44 41 52 44 4D 20 20 0A 44 41 53 20 20 20 20 20 20 20 20 20 20 0A 44 41 54 20 20 20 20 20 20 0A 44 42 43 4D 0A 44 41 55 36 30 32 0A 44 41 59 42 52 20 0A 44 42 4B 20 20 20 20 20 20 20 20 20 0A 44 42 48 20 20 20 20 20 20 20 20 20 20 0D";
        }
        public static String GetMagneticTestRAWData()
        {
            return "25 46 4C 4E 41 50 4C 45 53 5E 54 4F 4B 45 4E 57 4F 52 4B 53 24 43 41 52 44 24 54 5E 38 33 34 20 43 4F 4E 43 48 20 53 48 45 4C 4C 20 52 44 20 20 20 20 23 39 30 31 5E 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 3F 3B 36 33 36 30 31 30 30 33 32 34 31 36 38 33 36 33 31 33 37 3D 30 37 30 35 31 39 36 35 39 39 31 37 30 3D 3F 25 21 20 33 34 32 38 35 30 30 30 30 20 20 45 20 42 20 20 20 20 20 20 20 20 20 20 20 20 20 31 35 30 36 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 4E 2F 26 2B 47 47 30 30 30 30 30 3F";
        }
        /// <summary>
        /// Casts each byte to the char with the same code value and stops at the first zero byte:
        /// {0x41, 0x42, 0x00, 0x43} gives "AB".
        /// </summary>
        public static string To_ASCII_Str(byte[] bytes)
        {
            string retval = "";

            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == 0)
                {
                    break;
                }

                retval += (char)bytes[i];
            }
            return retval;
        }
        public static byte[] HexStringToByteArray(string s)
        {
            // Spaces are removed first, so "40 0A" becomes "400A" and yields {0x40, 0x0A}. The
            // remaining text needs an even number of hex digits, or the last Substring throws.
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = (byte)Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }
        public static byte[] StringToByteArray(string input)
        {
            // Odd-length input gets a leading one-digit byte: "ABC" gives {0x0A, 0xBC}, while
            // "1F2E" gives {0x1F, 0x2E}.
            int outputLength = (int)((input.Length + 1) / 2);
            byte[] output = new byte[outputLength];

            int offset = 0;
            // parse odd length by handling first character special
            if (input.Length % 2 == 1)
            {
                output[0] = (byte)(Convert.ToUInt32(input[0].ToString(), 16));
                offset = 1;
            }

            // parse all remaining data as pairs
            for (int i = 0; i < input.Length / 2; ++i)
            {
                output[i + offset] = (byte)(Convert.ToUInt32(input.Substring((i * 2) + offset, 2), 16));
            }

            return output;
        }
        public static string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            return sb.ToString().ToUpper();
        }

        public static string HashString(string notASafeString)
        {
            //replace Salt with your own generated and stored Key
            string Salt = "9d33687468f489f005a77dfc0bbf5a026056d82df9c6d7f6d111542d362440c8";
            string password = notASafeString;

            byte[] Key = new byte[512];
            // The 64-digit hex salt decodes to a 32-byte key.
            Key = StringToByteArray(Salt);

            // This Rfc2898DeriveBytes constructor uses HMAC-SHA1, here with 1999 iterations.
            var pbkdf2 = new Rfc2898DeriveBytes(password, Key, 1999);
            byte[] hash = pbkdf2.GetBytes(64);

            // The 64 derived bytes encode to 88 Base64 characters, of which only the first 15 are
            // returned; equal inputs always give equal results.
            return Convert.ToBase64String(hash).Substring(0, 15);
        }

        public static int GetWifiLevel(Android.Net.Wifi.WifiManager wifiManager)
        {
            int numberOfLevels = 5;
            var wifiInfo = wifiManager.ConnectionInfo;

            // With 5 levels, CalculateSignalLevel returns 0 through 4 from the current
            // connection's RSSI.
            return Android.Net.Wifi.WifiManager.CalculateSignalLevel(wifiInfo.Rssi, numberOfLevels);
        }

        /// <summary>
        /// True when the user chose "don't ask again": the permission was asked for before (this
        /// call records each ask), is not granted, and Android would show no rationale for it.
        /// </summary>
        public static bool HasUserDisabledAskAgain(PermissionType type, Android.App.Activity activity)
        {
            // Any type other than Camera is checked as external-storage write.
            string permission = type == PermissionType.Camera ? Android.Manifest.Permission.Camera : Android.Manifest.Permission.WriteExternalStorage;
            ISharedPreferences prefs = activity.GetSharedPreferences("PermissionsAsked", FileCreationMode.Private);
            bool askedBefore = prefs.GetBoolean(permission, false);
            // The flag is read before it is set, so the first call for a permission always returns
            // false.
            prefs.Edit().PutBoolean(permission, true).Apply();
            return askedBefore && activity.CheckSelfPermission(permission) != Android.Content.PM.Permission.Granted
                && !activity.ShouldShowRequestPermissionRationale(permission);
        }
    }
}
