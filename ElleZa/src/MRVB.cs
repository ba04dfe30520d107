/*
 * Maps the shorter two-row visa machine-readable zone onto the MRZBase fields, using a
 * 31-character name area and 8 characters of optional data that end the second row at column 36,
 * then trims and checks that optional data as the longer form does.
 */
namespace ElleZa
{
    public class MRVB : MRZBase
    {
        public MRVB(string[] data) : base(data)
        {
            MrzType = MRZType.MRVB;
        }

        protected override void Parse()
        {
            DocumentType = GetValue(0, 0, 2, false);
            CountryCode = GetValue(0, 2, 3, false);

            Surname = GetValue(0, 5, 31, false);
            // Given names begin two characters after the surname and fill what is left of the
            // 31-character area; a 5-letter surname gives column 12 and length 24.
            GivenNames = GetValue(0, 5 + Surname.Length + 2, 31 - (Surname.Length + 2), false);

            DocumentNumber = GetValue(1, 0, 9, false);
            DocumentNumberHash = GetValue(1, 9, 1, false);

            Nationality = GetValue(1, 10, 3, false);

            BirthDate = GetValue(1, 13, 6, false);
            BirthDateHash = GetValue(1, 19, 1, false);

            Gender = GetValue(1, 20, 1, false);

            ExpiryDate = GetValue(1, 21, 6, false);
            ExpiryDateHash = GetValue(1, 27, 1, false);

            OptionalData1 = GetValue(1, 28, 8, true);
        }

        protected override void FixOCRErrors()
        {
            base.FixOCRErrors();

            OptionalData1 = TrimValue(OptionalData1);
        }

        protected override bool Validate()
        {
            if (!base.Validate()) return false;

            // The checksum is tested only when a hash is present, but punctuation is rejected
            // either way, since && is evaluated before ||.
            if (!string.IsNullOrEmpty(OptionalData1Hash) && !ValidateStringAndNumberCheckSum(OptionalData1, OptionalData1Hash) ||
                ContainsPunctuation(OptionalData1))
            {
                ValidationErrorMessages += "Optional Data 1; ";
                return false;
            }
            else
                return true;
        }
    }
}
