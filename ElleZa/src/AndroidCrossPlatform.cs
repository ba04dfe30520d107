// The app's own AAMVA licence parser (PDF417 "ANSI "/"AAMVA" barcodes and magnetic stripe), missing from the tree.
using System;
using System.Collections.Generic;
using System.Text;

namespace AndroidCrossPlatform
{
    /// <summary>
    /// Every parse writes its results into these shared static fields. Each call overwrites the
    /// previous results, so a caller must read the fields before the next scan is parsed.
    /// </summary>
    public static class AndroidCrossPlatform
    {
        public static string Dl_DL = "", Last_DL = "", First_DL = "", Mid_DL = "", Title_DL = "";
        public static string Addr_DL = "", Addr2_DL = "", City_DL = "", State_DL = "", Zip_DL = "", Country_DL = "";
        /// <summary>
        /// DobYear_DL holds four digits and DobMMDD_DL holds MMDD. Exp_DL and DocIssDate_DL are
        /// CCYYMMDD when the source gave eight characters; otherwise they hold whatever the source
        /// gave.
        /// </summary>
        public static string DobMMDD_DL = "", DobYear_DL = "", Exp_DL = "", DocIssDate_DL = "", Sex_DL = "";
        public static string Eye_DL = "", Hair_DL = "", Height_DL = "", Wt_DL = "";
        public static string Class_DL = "", Rest_DL = "", Endr_DL = "", Rank_DL = "", IsoBin_DL = "";

        /// <summary>
        /// Parses a licence barcode or magnetic stripe into the static fields; throws on anything else.
        /// </summary>
        public static int AndroidOSInitialization(byte[] raw)
        {
            // All fields are cleared first so that a value from an earlier scan cannot survive
            // when this input lacks that element.
            Dl_DL = Last_DL = First_DL = Mid_DL = Title_DL = "";
            Addr_DL = Addr2_DL = City_DL = State_DL = Zip_DL = Country_DL = "";
            DobMMDD_DL = DobYear_DL = Exp_DL = DocIssDate_DL = Sex_DL = "";
            Eye_DL = Hair_DL = Height_DL = Wt_DL = "";
            Class_DL = Rest_DL = Endr_DL = Rank_DL = IsoBin_DL = "";

            // Latin-1 turns each byte into exactly one character, so character offsets match byte
            // offsets. Trailing NUL padding is dropped. A null array becomes "", which matches no
            // branch below and ends in the FormatException.
            string text = raw == null ? "" : Encoding.Latin1.GetString(raw).TrimEnd('\0');

            int ansi = text.IndexOf("ANSI ");
            int aamva = text.IndexOf("AAMVA");
            // "ANSI " is tested first, so it wins even when "AAMVA" also appears somewhere in the
            // text.
            if (ansi >= 0)
                ParseAnsi(text, ansi);
            else if (aamva >= 0)
            {
                // Version 1 header: the elements follow on their own lines, dates are CCYYMMDD.
                IsoBin_DL = Cut(text, aamva + 5, 6);
                // Everything from "AAMVA" onward is scanned for elements, including the header.
                // Dates are left in the order they came.
                SetFields(ReadElements(text.Substring(aamva)), false);
            }
            else if (text.TrimStart().StartsWith("%") && text.Contains("^") && text.Contains(";") && text.Contains("="))
                ParseMagstripe(text.TrimStart());
            else
                throw new FormatException("Not an AAMVA licence barcode or magnetic stripe.");

            // A recognised format with neither a licence number nor a last name still fails here.
            // Success is signalled only by returning 0; every failure is an exception.
            if (Dl_DL == "" && Last_DL == "")
                throw new FormatException("No licence data found.");
            return 0;
        }

        /// <summary>
        /// The header after "ANSI " is a 6-character IIN, a 2-digit version, then (from version 2)
        /// a 2-digit jurisdiction version, and a 2-digit entry count. Then come 10-character
        /// directory entries: a 2-letter type, a 4-digit offset and a 4-digit length.
        /// </summary>
        static void ParseAnsi(string text, int h)
        {
            IsoBin_DL = Cut(text, h + 5, 6);
            // Non-digits here make int.Parse throw FormatException, and a text too short makes
            // Substring throw.
            int version = int.Parse(text.Substring(h + 11, 2));
            // From version 2 the header has a 2-digit jurisdiction version before the entry count.
            int pos = h + (version >= 2 ? 15 : 13);
            // Example: with version 8, pos is h + 15; with version 1, it is h + 13. The count is
            // read there.
            int entries = int.Parse(text.Substring(pos, 2));
            pos += 2;

            int start = -1;
            // The loop stops at the first DL or ID entry that locates a start. A failed fallback
            // search leaves start at -1, and the loop tries the next entry.
            for (int i = 0; i < entries && start < 0; i++, pos += 10)
            {
                string type = text.Substring(pos, 2);
                if (type != "DL" && type != "ID")
                    continue;
                // Offsets count from the "@" that starts the file, 4 characters before "ANSI ".
                start = h - 4 + int.Parse(text.Substring(pos + 2, 4));
                // When the offset misses the text or doesn't land on the type letters, the type is
                // searched for after the header and directory. Example: version 8 with 2 entries
                // searches from h + 5 + 6 + 6 + 20 = h + 37.
                if (start < 0 || start >= text.Length || string.CompareOrdinal(text, start, type, 0, 2) != 0)
                    start = text.IndexOf(type, h + 5 + 6 + 2 * (version >= 2 ? 3 : 2) + 10 * entries);
            }
            if (start < 0)
                throw new FormatException("No DL or ID subfile.");

            // The two type letters are skipped. The body stops at the first CR, the segment
            // terminator, so later subfiles are not read.
            string body = text.Substring(start + 2);
            int end = body.IndexOf('\r');
            if (end >= 0)
                body = body.Substring(0, end);

            Dictionary<string, string> e = ReadElements(body);
            // Version 2 and later write US dates as MMDDCCYY; Canada and version 1 keep CCYYMMDD.
            SetFields(e, version >= 2 && Get(e, "DCG") != "CAN");
        }

        /// <summary>
        /// The text is split on LF, CR, 0x1E and 0x1C. Each piece starting with D plus two capitals
        /// becomes code → trimmed rest; for example, "DAQD1234567" becomes DAQ → "D1234567". TryAdd
        /// keeps the first value when a code repeats.
        /// </summary>
        static Dictionary<string, string> ReadElements(string body)
        {
            Dictionary<string, string> e = new Dictionary<string, string>();
            foreach (string line in body.Split('\n', '\r', '\x1e', '\x1c'))
            {
                string s = line.TrimStart();
                if (s.Length >= 3 && s[0] == 'D' && char.IsUpper(s[1]) && char.IsUpper(s[2]))
                    e.TryAdd(s.Substring(0, 3), s.Substring(3).Trim());
            }
            return e;
        }

        /// <summary>
        /// For each field, Get takes the first listed code with a non-empty value, so the second
        /// code is used only when the first is missing or empty.
        /// </summary>
        static void SetFields(Dictionary<string, string> e, bool usDates)
        {
            Dl_DL = Get(e, "DAQ");
            Last_DL = Get(e, "DCS", "DAB");
            First_DL = Get(e, "DAC", "DCT");
            Mid_DL = Get(e, "DAD");
            // Example: DAC "JOHN,PAUL" gives First "JOHN", and Mid becomes "PAUL" only if DAD was
            // empty.
            if (First_DL.Contains(","))
            {
                string[] given = First_DL.Split(',');
                First_DL = given[0].Trim();
                if (Mid_DL == "")
                    Mid_DL = given[1].Trim();
            }
            string full = Get(e, "DAA");
            // DAA is used only when no last name came from DCS or DAB, and it then replaces First
            // and Mid too. Example: "SMITH$JOHN" gives SMITH, JOHN and an empty middle name.
            if (Last_DL == "" && full != "")
            {
                // Full name LAST,FIRST,MIDDLE (some issuers use @ or $ as the separator).
                string[] name = full.Split(',', '@', '$');
                Last_DL = name[0].Trim();
                First_DL = name.Length > 1 ? name[1].Trim() : "";
                Mid_DL = name.Length > 2 ? name[2].Trim() : "";
            }
            Title_DL = Get(e, "DCU", "DAE");

            Addr_DL = Get(e, "DAG");
            Addr2_DL = Get(e, "DAH");
            City_DL = Get(e, "DAI");
            State_DL = Get(e, "DAJ");
            Zip_DL = Get(e, "DAK");
            Country_DL = Get(e, "DCG");

            // Example: "07041990" with US order becomes "19900704", so DobYear is "1990" and
            // DobMMDD is "0704". A DBB that is not eight characters leaves both fields empty.
            string dob = ToYYYYMMDD(Get(e, "DBB"), usDates);
            if (dob.Length == 8)
            {
                DobYear_DL = dob.Substring(0, 4);
                DobMMDD_DL = dob.Substring(4, 4);
            }
            Exp_DL = ToYYYYMMDD(Get(e, "DBA"), usDates);
            DocIssDate_DL = ToYYYYMMDD(Get(e, "DBD"), usDates);
            // "1" becomes M and "2" becomes F; any other code, such as "M", is kept as given.
            Sex_DL = SexLetter(Get(e, "DBC"));

            Eye_DL = Get(e, "DAY");
            Hair_DL = Get(e, "DAZ");
            Height_DL = Get(e, "DAU");
            Wt_DL = Get(e, "DAW");
            Class_DL = Get(e, "DCA", "DAR");
            Rest_DL = Get(e, "DCB", "DAS");
            Endr_DL = Get(e, "DCD", "DAT");
        }

        /// <summary>
        /// Track 1 %STCITY^LAST$FIRST$M^ADDRESS^?, track 2 ;IIN ID=YYMM CCYYMMDD?, track 3 fixed columns.
        /// </summary>
        static void ParseMagstripe(string text)
        {
            // The caller guarantees a leading '%' and a ';', so track 1 is the text between them.
            // Example: "%CAANYTOWN^DOE$JOHN$Q^1 MAIN ST^?" gives State "CA", City "ANYTOWN" and
            // the name DOE, JOHN, Q.
            int t2 = text.IndexOf(';');
            string[] t1 = text.Substring(1, t2 - 1).TrimEnd('?').Split('^');
            State_DL = Cut(t1[0], 0, 2);
            City_DL = Cut(t1[0], 2, t1[0].Length);
            if (t1.Length > 1)
            {
                string[] name = t1[1].Split('$');
                Last_DL = name[0].Trim();
                First_DL = name.Length > 1 ? name[1].Trim() : "";
                Mid_DL = name.Length > 2 ? name[2].Trim() : "";
            }
            if (t1.Length > 2)
            {
                string[] address = t1[2].Split('$');
                Addr_DL = address[0].Trim();
                Addr2_DL = address.Length > 1 ? address[1].Trim() : "";
            }

            // Track 2 runs up to the first '?' after ';', or to the end of the text when there is
            // none.
            int t2End = text.IndexOf('?', t2);
            string[] track2 = text.Substring(t2 + 1, (t2End < 0 ? text.Length : t2End) - t2 - 1).Split('=');
            // Example: ";1234569876543=..." gives IsoBin "123456" and Dl "9876543".
            IsoBin_DL = Cut(track2[0], 0, 6);
            Dl_DL = Cut(track2[0], 6, track2[0].Length);

            // The dates are YYMM for expiry followed by CCYYMMDD for birth. Example:
            // "250719900704" gives expiry 2025-07 and a birth date of 1990, 07, 04.
            string dates = track2[1];
            string expYear = "20" + Cut(dates, 0, 2), expMonth = Cut(dates, 2, 2);
            string dobMonth = Cut(dates, 8, 2), dobDay = Cut(dates, 10, 2);
            DobYear_DL = Cut(dates, 4, 4);
            // Month 99 in the birth date: the birth month is the expiry month, and the card expires on the birthday.
            bool expiresOnBirthday = dobMonth == "99" || expMonth == "99";
            if (dobMonth == "99")
                dobMonth = expMonth;
            DobMMDD_DL = dobMonth + dobDay;
            // "77" means no expiry. Otherwise expiry is the last day of the month, so "2502"
            // becomes "20250228". A month outside 1-12 leaves Exp empty.
            if (expMonth == "77")
                Exp_DL = "";  // non-expiring
            else if (expiresOnBirthday)
                Exp_DL = expYear + dobMonth + dobDay;
            else if (int.TryParse(expYear, out int y) && int.TryParse(expMonth, out int m) && m >= 1 && m <= 12)
                Exp_DL = expYear + expMonth + DateTime.DaysInMonth(y, m).ToString("00");

            // Track 3 is looked for only after the end of track 2 and starts at the next '%'. Its
            // first two characters are skipped, and the columns follow. Because Cut returns ""
            // past the end, a short track fills only its leading fields.
            int t3 = t2End < 0 ? -1 : text.IndexOf('%', t2End);
            if (t3 >= 0)
            {
                string track3 = text.Substring(t3 + 1);
                Zip_DL = Cut(track3, 2, 11);
                Class_DL = Cut(track3, 13, 2);
                Rest_DL = Cut(track3, 15, 10);
                Endr_DL = Cut(track3, 25, 4);
                Sex_DL = SexLetter(Cut(track3, 29, 1));
                Height_DL = Cut(track3, 30, 3);
                Wt_DL = Cut(track3, 33, 3);
                Hair_DL = Cut(track3, 36, 3);
                Eye_DL = Cut(track3, 39, 3);
            }
        }

        /// <summary>
        /// The result is never null: it is the first non-empty value among the codes, or "".
        /// </summary>
        static string Get(Dictionary<string, string> e, params string[] codes)
        {
            foreach (string code in codes)
                if (e.TryGetValue(code, out string value) && value != "")
                    return value;
            return "";
        }

        /// <summary>
        /// The length is clamped to what remains, and the piece is trimmed. Example:
        /// Cut("CAANYTOWN", 2, 9) gives "ANYTOWN"; a start at or past the end gives "".
        /// </summary>
        static string Cut(string s, int start, int length)
        {
            if (start >= s.Length)
                return "";
            return s.Substring(start, Math.Min(length, s.Length - start)).Trim();
        }

        /// <summary>
        /// The halves are swapped: "07041990" becomes "1990" + "0704". Values that are not eight
        /// characters, "" included, pass through unchanged.
        /// </summary>
        static string ToYYYYMMDD(string date, bool usOrder)
        {
            if (date.Length != 8)
                return date;
            return usOrder ? date.Substring(4, 4) + date.Substring(0, 4) : date;
        }

        static string SexLetter(string code)
        {
            if (code == "1")
                return "M";
            if (code == "2")
                return "F";
            return code;
        }
    }
}
