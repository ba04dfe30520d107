/*
 * Maps a two-row visa machine-readable zone onto the MRZBase fields at fixed row and column
 * offsets, with a 39-character name area and 16 characters of optional data that end the second
 * row at column 44, then trims and checks that optional data.
 */
namespace ElleZa
{
    public class MRVA : MRZBase
    {
        public MRVA(string[] data) : base(data)
        {
            MrzType = MRZType.MRVA;
        }

        protected override void Parse()
        {
            DocumentType = GetValue(0, 0, 2, false);
            CountryCode = GetValue(0, 2, 3, false);

            Surname = GetValue(0, 5, 39, false);
            // Given names start two characters past the end of the surname and take the rest of
            // the 39-character area; a 5-letter surname puts them at column 12 with length 32.
            GivenNames = GetValue(0, 5 + Surname.Length + 2, 39 - (Surname.Length + 2), false);

            DocumentNumber = GetValue(1, 0, 9, false);
            DocumentNumberHash = GetValue(1, 9, 1, false);

            Nationality = GetValue(1, 10, 3, false);

            BirthDate = GetValue(1, 13, 6, false);
            BirthDateHash = GetValue(1, 19, 1, false);

            Gender = GetValue(1, 20, 1, false);

            ExpiryDate = GetValue(1, 21, 6, false);
            ExpiryDateHash = GetValue(1, 27, 1, false);

            OptionalData1 = GetValue(1, 28, 16, true);
        }

        protected override void FixOCRErrors()
        {
            base.FixOCRErrors();

            OptionalData1 = TrimValue(OptionalData1);
        }

        protected override bool Validate()
        {
            if (!base.Validate()) return false;

            // Because && binds tighter than ||, punctuation in the optional data fails validation
            // even when its hash is empty and the checksum is skipped.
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
