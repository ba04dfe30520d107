// Part of the ServiceProxy stand-in for the outside ID-check servers: a driver licence read from what the app sends (an AAMVA barcode, as text or as hex bytes, or a DriversLicense JSON) and checked for form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AamvaHandler;
using Newtonsoft.Json;

namespace ServiceProxy
{
    sealed class License
    {
        public List<string> Errors = new List<string>();
        public string Number, First, Last, Street, City, State, Zip, Sex, Eyes, Height, IssuingState;
        public DateTime? Dob, Expiry, Issued;

        public bool WellFormed => Errors.Count == 0;
        public bool Expired => Expiry < DateTime.Today;
        // -1 malformed, 0 well formed but expired, 1 well formed and current.
        public int Validity => !WellFormed ? -1 : Expired ? 0 : 1;
        public string Key => (Number ?? "").ToUpperInvariant();
        public int Age => Dob.HasValue ? (int)((DateTime.Today - Dob.Value).TotalDays / 365.2425) : 0;

        public static License FromBarcode(string sent)
        {
            string text = sent ?? "";
            if (Regex.IsMatch(text, @"^\s*([0-9A-Fa-f]{2}\s*)+$"))
                text = Encoding.Latin1.GetString(Convert.FromHexString(Regex.Replace(text, @"\s", "")));
            var lic = new License();
            var fields = new Dictionary<string, string>();
            var header = Regex.Match(text, "^@\n\u001e\r(?:ANSI |AAMVA)\\d{6}(\\d{2})");
            try
            {
                if (!header.Success) throw new FormatException("no AAMVA header");
                int at = header.Length + (header.Groups[1].Value == "01" ? 0 : 2);
                int entries = int.Parse(text.Substring(at, 2));
                at += 2;
                // Each AAMVA subfile designator is ten characters: a two-letter type, a four-digit
                // offset and a four-digit length. The length is never read here; each subfile is
                // instead cut at its first carriage return.
                for (int i = 0; i < entries; i++, at += 10)
                {
                    string type = text.Substring(at, 2);
                    int offset = int.Parse(text.Substring(at + 2, 4));
                    // Jurisdiction-specific subfiles, whose types start with Z, are skipped, so
                    // none of their elements reach the licence.
                    if (type != "DL" && type != "ID") continue;
                    if (offset >= text.Length || string.CompareOrdinal(text, offset, type, 0, 2) != 0)
                        throw new FormatException("subfile " + type + " is not at offset " + offset);
                    foreach (string element in text.Substring(offset + 2).Split('\r')[0].Split('\n'))
                        if (element.Length >= 3) fields.TryAdd(element.Substring(0, 3), element.Substring(3).Trim());
                }
                if (fields.Count == 0) throw new FormatException("no DL or ID subfile");
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                lic.Errors.Add(e.Message);
            }
            string F(string code) => fields.TryGetValue(code, out var v) && v.Length > 0 ? v : null;
            lic.Number = F("DAQ");
            lic.First = F("DAC") ?? F("DCT");
            lic.Last = F("DCS") ?? F("DAB");
            lic.Street = F("DAG");
            lic.City = F("DAI");
            lic.State = F("DAJ");
            lic.IssuingState = F("DAJ");
            lic.Zip = F("DAK");
            lic.Sex = F("DBC");
            lic.Eyes = F("DAY");
            lic.Height = F("DAU");
            lic.Dob = Date(F("DBB"));
            lic.Expiry = Date(F("DBA"));
            lic.Issued = Date(F("DBD"));
            if (lic.WellFormed) lic.Require();
            return lic;
        }

        public static License FromJson(string json)
        {
            var d = JsonConvert.DeserializeObject<DriversLicense>(json) ?? new DriversLicense();
            var lic = new License
            {
                Number = d.DLNumber, First = d.FirstName, Last = d.LastName, Street = d.Address, City = d.City,
                State = d.AddressState, IssuingState = d.IssuedState, Zip = d.ZipCode, Sex = d.Sex, Eyes = d.EyeColor,
                Height = d.Height, Dob = Date(d.DateOfBirth), Expiry = Date(d.Expiration), Issued = Date(d.DocumentIssueDate)
            };
            lic.Require();
            return lic;
        }

        void Require()
        {
            if (string.IsNullOrEmpty(Number)) Errors.Add("no licence number");
            if (string.IsNullOrEmpty(Last)) Errors.Add("no family name");
            if (Dob == null) Errors.Add("no valid date of birth");
            if (Expiry == null) Errors.Add("no valid expiry date");
        }

        // US cards write dates MMDDCCYY, Canadian ones CCYYMMDD.
        static DateTime? Date(string s)
        {
            string[] formats = { "MMddyyyy", "yyyyMMdd", "MM/dd/yyyy", "yyyy-MM-dd", "M/d/yyyy" };
            return DateTime.TryParseExact(s?.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
        }

        // The check of each field, by the names of AamvaCheckResult: true well formed, false not, null not sent.
        public Dictionary<string, bool?> Indicators()
        {
            bool? Has(string v, string pattern) => v == null ? null : Regex.IsMatch(v, pattern);
            return new Dictionary<string, bool?>
            {
                ["drivers_license_number_match_indicator"] = Has(Number, "^[A-Za-z0-9-]+$"),
                ["person_first_name_exact_match_indicator"] = Has(First, @"^[A-Za-z' ,-]+$"),
                ["person_last_name_exact_match_indicator"] = Has(Last, @"^[A-Za-z' -]+$"),
                ["person_birth_date_match_indicator"] = Dob == null ? null : Dob < DateTime.Today,
                ["drivers_license_expiration_date_match_indicator"] = Expiry == null ? null : Expiry > Issued.GetValueOrDefault(),
                ["drivers_license_issue_date_match_indicator"] = Issued == null ? null : Issued <= DateTime.Today,
                ["address_line1_match_indicator"] = Has(Street, @"\w"),
                ["address_city_match_indicator"] = Has(City, @"^[A-Za-z .'-]+$"),
                ["address_state_code_match_indicator"] = Has(State, "^[A-Za-z]{2}$"),
                ["address_zip5_match_indicator"] = Has(Zip, @"^\d{5}"),
                ["person_sex_code_match_indicator"] = Has(Sex, "^[129MFXmfx]$"),
                ["person_eye_color_match_indicator"] = Has(Eyes, "^[A-Za-z]{3}$"),
                ["person_height_match_indicator"] = Has(Height, @"\d"),
            };
        }

        public double Score()
        {
            var checkedOnes = Indicators().Values.Where(v => v.HasValue).ToList();
            return checkedOnes.Count == 0 ? 0 : 100.0 * checkedOnes.Count(v => v.Value) / checkedOnes.Count;
        }
    }
}
