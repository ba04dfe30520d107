/*
 * Three MRZ layouts share one pattern on MRZBase: TD1 (three 30-character lines), TD2 (two
 * 36-character lines) and TD3 (two 44-character lines). Each constructor tags MrzType. Parse cuts
 * fixed positions out of the lines into fields. FixOCRErrors corrects check digits and builds
 * FinalString. Validate adds layout-specific checks to the base ones. FixOCRErrors builds the
 * composite check string from the raw padded fields and only then crops or trims them, so Validate
 * tests FinalHash against the full-width values.
 */
using System;
using System.Security.Cryptography;

namespace ElleZa
{
  public class TD1 : MRZBase
  {
    public TD1(string[] data) : base(data)
    {
      MrzType = (MRZType.TD1);
    }

    protected override void Parse()
    {
      DocumentType = GetValue(0, 0, 2);
      CountryCode = GetValue(0, 2, 3);
      DocumentNumber = GetValue(0, 5, 9, true);
      DocumentNumberHash = GetValue(0, 14);
      OptionalData1 = GetValue(0, 15, 15, true);

      BirthDate = GetValue(1, 0, 6, true);
      BirthDateHash = GetValue(1, 6);
      Gender = GetValue(1, 7);
      ExpiryDate = GetValue(1, 8, 6, true);
      ExpiryDateHash = GetValue(1, 14);
      Nationality = GetValue(1, 15, 3);

      OptionalData2 = GetValue(1, 18, 11, true);
      FinalHash = GetValue(1, 29);

      Surname = GetValue(2, 0, 30);
      GivenNames = GetValue(2, Surname.Length + 2, 30 - Surname.Length - 2);
    }

    protected override void FixOCRErrors()
    {
      base.FixOCRErrors();

      // parse check sum, should be no alpha
      FinalHash = FixSymbols(FinalHash, AlphaToDigit, -1);

      // calculate the final check sum
      FinalString = DocumentNumber + DocumentNumberHash + OptionalData1 + BirthDate + BirthDateHash +
                             ExpiryDate + ExpiryDateHash + OptionalData2;

      // For BAC the < padding must be replaced with 0
      FinalString = FinalString.Replace("<", "0");

      FinalHashCalc = GetStringHash(FinalString);

      // Cropping and trimming come after FinalString is built, because the composite check digit
      // covers the fields at their full fixed width, padding included.
      DocumentNumber = CropValue(DocumentNumber);
      OptionalData1 = TrimValue(OptionalData1);
      BirthDate = CropValue(BirthDate);
      ExpiryDate = CropValue(ExpiryDate);
      OptionalData2 = TrimValue(OptionalData2);
    }

    protected override bool Validate()
    {
      // result starts true, and a failed check only clears it and appends a label. Every check
      // therefore runs, and ValidationErrorMessages names all failing fields, e.g. "Optional Data
      // 2; Final Hash; ".
      bool result = true;
      if (!base.Validate())
        result = false;

      // When OptionalData1Hash is null or empty, the check-digit test is skipped and only
      // punctuation can fail the field. Parse in this class reads no such digit.
      if (!(string.IsNullOrEmpty(OptionalData1Hash) || ValidateStringAndNumberCheckSum(OptionalData1, OptionalData1Hash)) || ContainsPunctuation(OptionalData1))
      {
        ValidationErrorMessages += "Optional Data 1; ";
        result = false;
      }
      if (!(string.IsNullOrEmpty(OptionalData2Hash) || ValidateStringAndNumberCheckSum(OptionalData2, OptionalData2Hash))  || ContainsPunctuation(OptionalData2))
      {
        ValidationErrorMessages += "Optional Data 2; ";
        result = false;
      }
      if (!ValidateStringAndNumberCheckSum(FinalString, FinalHash))
      {
        ValidationErrorMessages += "Final Hash; ";
        result = false;
      }
      return result;
    }
  }

  public class TD2 : MRZBase
  {
    public TD2(string[] data) : base(data)
    {
      MrzType = (MRZType.TD2);
    }

    protected override void Parse()
    {
      DocumentType = GetValue(0, 0, 2);
      CountryCode = GetValue(0, 2, 3);
      Surname = GetValue(0, 5, 31);
      GivenNames = GetValue(0, 5 + Surname.Length + 2, 31 - Surname.Length - 2);

      DocumentNumber = GetValue(1, 0, 9, true);
      DocumentNumberHash = GetValue(1, 9);
      Nationality = GetValue(1, 10, 3);
      BirthDate = GetValue(1, 13, 6, true);
      BirthDateHash = GetValue(1, 19);
      Gender = GetValue(1, 20);
      ExpiryDate = GetValue(1, 21, 6, true);
      ExpiryDateHash = GetValue(1, 27);

      OptionalData1 = GetValue(1, 28, 7, true);
      FinalHash = GetValue(1, 35);
    }


    protected override void FixOCRErrors()
    {
      base.FixOCRErrors();

      // parse check sum, should be no alpha
      FinalHash = FixSymbols(FinalHash, AlphaToDigit, -1);

      // calculate the final check sum
      FinalString = DocumentNumber + DocumentNumberHash + BirthDate + BirthDateHash +
                             ExpiryDate + ExpiryDateHash + OptionalData1;

      // For BAC the < padding must be replaced with 0
      FinalString = FinalString.Replace("<", "0");

      FinalHashCalc = GetStringHash(FinalString);

      DocumentNumber = CropValue(DocumentNumber);
      BirthDate = CropValue(BirthDate);
      ExpiryDate = CropValue(ExpiryDate);
      OptionalData1 = TrimValue(OptionalData1);
    }

    protected override bool Validate()
    {
      bool result = true;
      if (!base.Validate())
        result = false;

      if (!(string.IsNullOrEmpty(OptionalData1Hash) || ValidateStringAndNumberCheckSum(OptionalData1, OptionalData1Hash)) || ContainsPunctuation(OptionalData1))
      {
        ValidationErrorMessages += "Optional Data 1; ";
        result = false;
      }
      if (!ValidateStringAndNumberCheckSum(FinalString, FinalHash))
      {
        ValidationErrorMessages += "Final Hash; ";
        result = false;
      }
      return result;
    }
  }

  public class TD3 : MRZBase
  {
    

    public TD3(string[] data) : base(data)
    {
      MrzType = (MRZType.TD3);
    }
    

    protected override void Parse()
    {
      DocumentType = GetValue(0, 0, 2);
      CountryCode = GetValue(0, 2, 3);
      Surname = GetValue(0, 5, 39);
      GivenNames = GetValue(0, 5 + Surname.Length + 2, 39 - Surname.Length - 2);

      DocumentNumber = GetValue(1, 0, 9, true);
      DocumentNumberHash = GetValue(1, 9);
      Nationality = GetValue(1, 10, 3);
      BirthDate = GetValue(1, 13, 6, true); 
      BirthDateHash = GetValue(1, 19);
      Gender = GetValue(1, 20);
      ExpiryDate = GetValue(1, 21, 6, true);
      ExpiryDateHash = GetValue(1, 27);
      // This layout has 14 optional characters at 28–41 with their own check digit at 42, read
      // here so Validate can test them. The composite digit is at 43.
      OptionalData1 = GetValue(1, 28, 14, true);
      OptionalData1Hash = GetValue(1, 42);
      FinalHash = GetValue(1, 43);
    }

    protected override void FixOCRErrors()
    {
      base.FixOCRErrors();

      // parse check sum, should be no alpha
      OptionalData1Hash = FixSymbols(OptionalData1Hash, AlphaToDigit, -1);
      // Both check digits are corrected before FinalString is built, because OptionalData1Hash is
      // part of the composite string in this layout.
      FinalHash = FixSymbols(FinalHash, AlphaToDigit, -1);

      // calculate the final check sum
      FinalString = DocumentNumber + DocumentNumberHash + BirthDate + BirthDateHash +
                             ExpiryDate + ExpiryDateHash + OptionalData1 + OptionalData1Hash;

      // For BAC the < padding must be replaced with 0
      FinalString = FinalString.Replace("<", "0");

      FinalHashCalc = GetStringHash(FinalString);

      DocumentNumber = CropValue(DocumentNumber);
      BirthDate = CropValue(BirthDate);
      ExpiryDate = CropValue(ExpiryDate);
      OptionalData1 = TrimValue(OptionalData1);
    }

    protected override bool Validate()
    {
      bool result = true;
      if (!base.Validate())
        result = false;

      if (!(string.IsNullOrEmpty(OptionalData1Hash) || ValidateStringAndNumberCheckSum(OptionalData1, OptionalData1Hash)) || ContainsPunctuation(OptionalData1))
      {
        ValidationErrorMessages += "Optional Data 1; ";
        result = false;
      }

      if (!ValidateStringAndNumberCheckSum(FinalString, FinalHash))
      {
        ValidationErrorMessages += "Final Hash; ";
        result = false;
      }
      return result;
    }
  }
}
