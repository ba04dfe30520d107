using Xunit;

namespace ElleZa.Tests
{
    public class MrzTests
    {
        // ICAO 9303 specimen lines, one set per layout.
        static readonly string[] Td1 = { "I<UTOD231458907<<<<<<<<<<<<<<<", "7408122F1204159UTO<<<<<<<<<<<6", "ERIKSSON<<ANNA<MARIA<<<<<<<<<<" };
        static readonly string[] Td2 = { "I<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<", "D231458907UTO7408122F1204159<<<<<<<6" };
        static readonly string[] Td3 = { "P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<", "L898902C36UTO7408122F1204159ZE184226B<<<<<10" };
        static readonly string[] Mrva = { "V<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<", "L8988901C4XXX4009078F96121096ZE184226B<<<<<<" };
        static readonly string[] Mrvb = { "V<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<", "L8988901C4XXX4009078F9612109<<<<<<<<" };

        /// <summary>
        /// Each row pairs the lines with their layout and with the document number, birth date and
        /// expiry the parser must return. The dates are YYMMDD, exactly as they appear in the
        /// second line, for example 740812 and 120415.
        /// </summary>
        public static TheoryData<string[], MRZType, string, string, string> Valid => new TheoryData<string[], MRZType, string, string, string>
        {
            { Td1, MRZType.TD1, "D23145890", "740812", "120415" },
            { Td2, MRZType.TD2, "D23145890", "740812", "120415" },
            { Td3, MRZType.TD3, "L898902C3", "740812", "120415" },
            { Mrva, MRZType.MRVA, "L8988901C", "400907", "961210" },
            { Mrvb, MRZType.MRVB, "L8988901C", "400907", "961210" },
        };

        [Theory]
        [MemberData(nameof(Valid))]
        public void SpecimenLinesParseAndValidate(string[] lines, MRZType type, string number, string birth, string expiry)
        {
            MRZBase mrz = MRZFactory.Create(lines);

            // The error text is passed as the assertion message, so a failing run shows which
            // check broke.
            Assert.True(mrz.IsValid, mrz.ValidationErrorMessages);
            Assert.Equal(type, mrz.MrzType);
            // The name field ERIKSSON<<ANNA<MARIA must be split at the double filler into surname
            // and given names, with the single filler turned into a space.
            Assert.Equal(("ERIKSSON", "ANNA MARIA", "UTO", "F"), (mrz.Surname, mrz.GivenNames, mrz.CountryCode, mrz.Gender));
            Assert.Equal((number, birth, expiry), (mrz.DocumentNumber, mrz.BirthDate, mrz.ExpiryDate));
        }

        // One wrong check digit per layout; the message is the one the failing check appends.
        public static TheoryData<string[], string> Corrupted => new TheoryData<string[], string>
        {
            { new[] { Td1[0], Td1[1].Substring(0, 29) + "7", Td1[2] }, "Final Hash; " },
            { new[] { Td2[0], "D231458908" + Td2[1].Substring(10) }, "Document Number; " },
            { new[] { Td3[0], Td3[1].Substring(0, 19) + "3" + Td3[1].Substring(20) }, "Birth Date; " },
            { new[] { Mrva[0], Mrva[1].Substring(0, 27) + "8" + Mrva[1].Substring(28) }, "Expiry Date; " },
            { new[] { Mrvb[0], "L8988901C5" + Mrvb[1].Substring(10) }, "Document Number; " },
        };

        /// <summary>
        /// Each corrupted row changes exactly one check digit. In the TD3 row, index 19 of the
        /// second line is the birth-date check digit, changed from 2 to 3. In the MRV-A row, index
        /// 27 is the expiry check digit, changed from 9 to 8.
        /// </summary>
        [Theory]
        [MemberData(nameof(Corrupted))]
        public void WrongCheckDigitFailsWithItsMessage(string[] lines, string message)
        {
            MRZBase mrz = MRZFactory.Create(lines);

            Assert.False(mrz.IsValid);
            Assert.Contains(message, mrz.ValidationErrorMessages);
        }

        [Fact]
        public void LettersReadInDatesAndCheckDigitsAreFixed()
        {
            // Letters stand in for digits in both dates (74O8I22, 12O4I59) and in the final 1O.
            // The test expects them read as 740812, 120415 and 10, with every check digit passing.
            MRZBase mrz = MRZFactory.Create(new[] { Td3[0], "L898902C36UTO74O8I22F12O4I59ZE184226B<<<<<1O" });

            Assert.True(mrz.IsValid, mrz.ValidationErrorMessages);
            Assert.Equal(("740812", "120415"), (mrz.BirthDate, mrz.ExpiryDate));
        }

        [Fact]
        public void DigitReadAsDocumentTypeIsFixedBeforeTheLineWidth()
        {
            // 30 is the width of a TD1 line, the same as the Td1 specimen lines, which begin with
            // I.
            Assert.Equal(30, new MRZInfo().GetDocTypeLineWidth("1<UTO"));
        }
    }
}
