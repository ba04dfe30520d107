// The app's own ICAO 9303 MRZ parsing base for TD1, TD2, TD3, MRVA and MRVB, missing from the tree.
using System.Collections.Generic;

namespace ElleZa
{
    public enum MRZType { None, TD1, TD2, TD3, MRVA, MRVB }

    /// <summary>
    /// Subclasses override Parse to fill the properties from lines. The base Parse does nothing, so
    /// without an override every field stays null and all three checks fail.
    /// </summary>
    public abstract class MRZBase
    {
        /// <summary>
        /// Letters mapped to the digits they resemble. FixOCRErrors applies this map to fields that
        /// can only hold digits.
        /// </summary>
        protected static readonly Dictionary<char, char> AlphaToDigit = new Dictionary<char, char>
        {
            { 'O', '0' }, { 'Q', '0' }, { 'D', '0' }, { 'I', '1' }, { 'L', '1' },
            { 'Z', '2' }, { 'S', '5' }, { 'G', '6' }, { 'B', '8' }
        };

        /// <summary>
        /// The reverse mapping, from digits to the letters they resemble.
        /// </summary>
        protected static readonly Dictionary<char, char> DocumentTypeMap = new Dictionary<char, char>
        {
            { '0', 'O' }, { '1', 'I' }, { '2', 'Z' }, { '5', 'S' }, { '6', 'G' }, { '8', 'B' }
        };

        protected string[] lines;

        protected MRZBase()
        {
        }

        protected MRZBase(string[] lines)
        {
            this.lines = lines;
        }

        public MRZType MrzType { get; set; }

        public string DocumentType { get; set; }
        public string CountryCode { get; set; }
        public string Surname { get; set; }
        public string GivenNames { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentNumberHash { get; set; }
        public string Nationality { get; set; }
        public string BirthDate { get; set; }
        public string BirthDateHash { get; set; }
        public string Gender { get; set; }
        public string ExpiryDate { get; set; }
        public string ExpiryDateHash { get; set; }
        public string OptionalData1 { get; set; }
        public string OptionalData1Hash { get; set; }
        public string OptionalData2 { get; set; }
        public string OptionalData2Hash { get; set; }
        public string FinalHash { get; set; }
        public string FinalString { get; set; }
        public string FinalHashCalc { get; set; }
        /// <summary>
        /// Validate appends "Field; " for each failed check, so two failures read, for example,
        /// "Birth Date; Expiry Date; ".
        /// </summary>
        public string ValidationErrorMessages { get; set; } = "";

        /// <summary>
        /// Parses the lines, fixes OCR errors and validates the check digits; failures are listed in ValidationErrorMessages.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // This is cleared on every read because each read of IsValid parses and validates
                // again.
                ValidationErrorMessages = "";
                Parse();
                FixOCRErrors();
                return Validate();
            }
        }

        protected virtual void Parse()
        {
        }

        protected virtual void FixOCRErrors()
        {
            // DocumentNumber itself is left alone because ICAO 9303 allows letters in it; only its
            // check digit and the all-digit dates are mapped.
            DocumentNumberHash = FixSymbols(DocumentNumberHash, AlphaToDigit, -1);
            BirthDate = FixSymbols(BirthDate, AlphaToDigit, -1);
            BirthDateHash = FixSymbols(BirthDateHash, AlphaToDigit, -1);
            ExpiryDate = FixSymbols(ExpiryDate, AlphaToDigit, -1);
            ExpiryDateHash = FixSymbols(ExpiryDateHash, AlphaToDigit, -1);
        }

        protected virtual bool Validate()
        {
            // All three checks run even after a failure, so the messages list every bad field.
            bool result = true;
            if (!ValidateStringAndNumberCheckSum(DocumentNumber, DocumentNumberHash))
            {
                ValidationErrorMessages += "Document Number; ";
                result = false;
            }
            if (!ValidateStringAndNumberCheckSum(BirthDate, BirthDateHash))
            {
                ValidationErrorMessages += "Birth Date; ";
                result = false;
            }
            if (!ValidateStringAndNumberCheckSum(ExpiryDate, ExpiryDateHash))
            {
                ValidationErrorMessages += "Expiry Date; ";
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Cuts a field out of a line; unless raw, it ends at the first "&lt;&lt;" and fillers become spaces.
        /// </summary>
        protected string GetValue(int line, int start, int length = 1, bool raw = false)
        {
            // Example: on "SMITH<<JOHN<<<", GetValue(0, 0, 14) returns "SMITH", while raw returns
            // the whole slice. A single '<' inside a value becomes a space. A start past the end
            // or a non-positive length gives "".
            string text = lines[line];
            if (start >= text.Length || length <= 0)
                return "";
            string value = text.Substring(start, System.Math.Min(length, text.Length - start));
            if (raw)
                return value;
            int end = value.IndexOf("<<");
            if (end >= 0)
                value = value.Substring(0, end);
            return TrimValue(value);
        }

        /// <summary>
        /// Replaces characters found in the map, in the first count characters (-1: all).
        /// </summary>
        protected string FixSymbols(string value, IDictionary<char, char> map, int count)
        {
            // Null passes through, so a field a subclass never set stays null and fails
            // validation.
            if (value == null)
                return null;
            char[] chars = value.ToCharArray();
            // Example: "8O0I12" with count -1 becomes "800112"; with count 2 it becomes "800I12".
            for (int i = 0; i < chars.Length && (count < 0 || i < count); i++)
                if (map.TryGetValue(chars[i], out char fixedChar))
                    chars[i] = fixedChar;
            return new string(chars);
        }

        protected string CropValue(string value)
        {
            // Every filler is removed: "AB<<12<" becomes "AB12".
            return value.Replace("<", "");
        }

        protected string TrimValue(string value)
        {
            // Fillers become spaces before trimming: "<AB<CD<<" becomes "AB CD".
            return value.Replace('<', ' ').Trim();
        }

        /// <summary>
        /// ICAO 9303 check digit: weights 7, 3, 1; digits count as themselves, A-Z as 10-35, fillers as 0.
        /// </summary>
        protected string GetStringHash(string value)
        {
            int[] weights = { 7, 3, 1 };
            int sum = 0;
            for (int i = 0; i < value.Length; i++)
            {
                char c = char.ToUpperInvariant(value[i]);
                // Lowercase letters are uppercased first. Any character other than a digit or
                // letter counts as 0, not only '<'.
                int n = c >= '0' && c <= '9' ? c - '0' : c >= 'A' && c <= 'Z' ? c - 'A' + 10 : 0;
                sum += n * weights[i % 3];
            }
            // Example: "520727" gives 5·7 + 2·3 + 0·1 + 7·7 + 2·3 + 7·1 = 103, so the check digit
            // is "3".
            return (sum % 10).ToString();
        }

        protected bool ValidateStringAndNumberCheckSum(string value, string checkDigit)
        {
            // The comparison is between strings, so a null on either side fails, and so does a
            // check digit with padding, such as " 3".
            return value != null && checkDigit != null && GetStringHash(value) == checkDigit;
        }

        /// <summary>
        /// A null value gives false. char.IsSymbol counts '&lt;' as a math symbol, so a value that
        /// still holds fillers returns true.
        /// </summary>
        protected bool ContainsPunctuation(string value)
        {
            foreach (char c in value ?? "")
                if (char.IsPunctuation(c) || char.IsSymbol(c))
                    return true;
            return false;
        }
    }
}
