/*
 * Persists two strings, a license file and the date it was last checked, in one shared-preferences
 * file named by PREF_FILENAME. Each call reopens the preferences through the stored Context.
 */
using Android.Content;
using Android.Preferences;
using System;
using System.Text;

namespace ElleZa
{
    public class SettingsManager
    {
        private Context context;
        /// <summary>
        /// Public and mutable: changing it sends every later read and write, on all instances, to a
        /// different preferences file.
        /// </summary>
        public static String PREF_FILENAME = "QLM_PREF";

        public SettingsManager(Context cnxt)
        {
            context = cnxt;
        }

        public string GetLicenseFile()
        {
            ISharedPreferences pref = context.GetSharedPreferences(PREF_FILENAME, FileCreationMode.Append);
            // Returns an empty string, not null, when nothing has been stored yet.
            return pref.GetString("QlmLicenseFile", "");
        }

        public void SetLicenseFile(string qlmLicenseFile)
        {
            ISharedPreferences pref = context.GetSharedPreferences(PREF_FILENAME, FileCreationMode.Append);
            ISharedPreferencesEditor editor = pref.Edit();
            editor.PutString("QlmLicenseFile", qlmLicenseFile);
            // Commit writes synchronously, so a Get made right after sees the new value.
            editor.Commit();
        }

        public string GetQlmCheckDate()
        {
            ISharedPreferences pref = context.GetSharedPreferences(PREF_FILENAME, FileCreationMode.Append);
            return pref.GetString("QlmCheckDate", "");
        }

        /// <summary>
        /// The date is kept as whatever string the caller passes; no format is imposed or checked
        /// here.
        /// </summary>
        public void SetQlmCheckDate(string qlmCheckDate)
        {
            ISharedPreferences pref = context.GetSharedPreferences(PREF_FILENAME, FileCreationMode.Append);
            ISharedPreferencesEditor editor = pref.Edit();
            editor.PutString("QlmCheckDate", qlmCheckDate);
            editor.Commit();
        }
    }
}
