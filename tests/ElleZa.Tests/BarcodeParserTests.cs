/*
 * Feeds raw card reads to AndroidOSInitialization as bytes and checks the static *_DL fields it
 * fills. The reads are an ANSI-header barcode, an older AAMVA-header barcode and a magnetic
 * stripe. The fields are read straight after parsing because the next parse replaces them. One
 * test parses twice to show that fields the second source lacks come back empty rather than
 * holding the earlier values. Input the parser cannot place makes it throw.
 */
using System;
using System.Text;
using Xunit;
using static AndroidCrossPlatform.AndroidCrossPlatform;

namespace ElleZa.Tests
{
    // The parser keeps its results in static fields, so these tests must not run in parallel with others using it.
    [Collection("AndroidCrossPlatform")]
    public class BarcodeParserTests
    {
        // AddedFeaturesLogin.defaultHex: "ANSI " header, version 4, Maine.
        const string AnsiHex = "40 0A 1E 0D 41 4E 53 49 20 36 33 36 30 34 31 30 34 30 30 30 32 44 4C 30 30 34 31 30 32 32 37 5A 4D 30 32 36 38 30 30 30 37 44 4C 44 41 51 31 32 33 34 35 36 37 0A 44 43 53 53 4D 49 54 48 0A 44 44 45 4E 0A 44 41 43 4A 41 4E 45 0A 44 44 46 4E 0A 44 41 44 4C 0A 44 44 47 4E 0A 44 43 41 43 0A 44 43 42 42 0A 44 43 44 4E 4F 4E 45 0A 44 42 44 30 33 32 36 32 30 31 38 0A 44 42 42 30 34 31 31 31 39 34 39 0A 44 42 41 30 34 31 31 32 30 32 32 0A 44 42 43 32 0A 44 41 55 30 36 34 20 69 6E 0A 44 41 59 48 5A 20 0A 44 41 47 38 20 45 58 41 4D 50 4C 45 20 53 54 52 45 45 54 0A 44 41 49 41 4E 59 54 4F 57 4E 0A 44 41 4A 4D 45 0A 44 41 4B 30 34 39 30 31 30 30 30 30 20 20 0A 44 43 46 4E 4F 4E 45 0A 44 43 47 55 53 41 0A 44 41 57 31 35 35 0A 44 41 5A 42 52 0A 44 43 4B 46 31 38 30 38 38 31 32 33 34 35 36 37 30 31 30 31 0D 5A 4D 5A 4D 41 4E 0D";

        // Utils.GetPDFTestRAWData: older "AAMVA" header, New York.
        const string AamvaHex = "40 0A 1C 0D 41 41 4D 56 41 33 36 30 30 31 30 30 31 44 4C 30 30 31 32 33 34 35 36 44 4C 0A 44 41 41 54 4F 4B 45 4E 57 4F 52 4B 53 40 54 4F 4D 40 54 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 0A 44 41 47 34 34 20 45 20 39 39 54 48 20 53 54 20 41 50 54 20 39 30 31 0A 44 41 49 4E 45 57 20 59 4F 52 4B 20 20 20 20 20 20 20 0A 44 41 4A 4E 59 0A 44 41 4B 31 30 31 32 38 20 20 20 20 20 20 0A 44 41 51 33 36 32 38 33 32 35 31 32 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 0A 20 44 42 42 31 39 38 37 30 38 30 32 0A 44 42 44 32 30 30 30 31 30 30 34 0A 44 42 41 32 30 31 33 30 35 30 37 0A 44 41 52 44 4D 20 20 0A 44 41 53 20 20 20 20 20 20 20 20 20 20 0A 44 41 54 20 20 20 20 20 20 0A 44 42 43 4D 0A 44 41 55 36 30 32 0A 44 41 59 42 52 20 0A 44 42 4B 20 20 20 20 20 20 20 20 20 0A 44 42 48 20 20 20 20 20 20 20 20 20 20 0D";

        // Utils.GetMagneticTestRAWData: magnetic stripe tracks 1-3, Florida.
        const string MagstripeHex = "25 46 4C 4E 41 50 4C 45 53 5E 54 4F 4B 45 4E 57 4F 52 4B 53 24 43 41 52 44 24 54 5E 38 33 34 20 43 4F 4E 43 48 20 53 48 45 4C 4C 20 52 44 20 20 20 20 23 39 30 31 5E 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 3F 3B 36 33 36 30 31 30 30 33 32 34 31 36 38 33 36 33 31 33 37 3D 30 37 30 35 31 39 36 35 39 39 31 37 30 3D 3F 25 21 20 33 34 32 38 35 30 30 30 30 20 20 45 20 42 20 20 20 20 20 20 20 20 20 20 20 20 20 31 35 30 36 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 20 4E 2F 26 2B 47 47 30 30 30 30 30 3F";

        /// <summary>
        /// The constants hold space-separated byte pairs; the spaces must go because
        /// Convert.FromHexString accepts only an unbroken, even-length run of hex digits.
        /// </summary>
        static byte[] Hex(string hex)
        {
            return Convert.FromHexString(hex.Replace(" ", ""));
        }

        [Fact]
        public void AnsiBarcodeGivesFieldsWithUsDatesTurnedToYearFirst()
        {
            // AndroidOSInitialization is imported with using static, so the bare *_DL names below
            // are its static results.
            AndroidOSInitialization(Hex(AnsiHex));

            Assert.Equal(("1234567", "SMITH", "JANE", "L"), (Dl_DL, Last_DL, First_DL, Mid_DL));
            Assert.Equal(("8 EXAMPLE STREET", "ANYTOWN", "ME", "049010000", "USA"), (Addr_DL, City_DL, State_DL, Zip_DL, Country_DL));
            // The dates are checked in year-first form: the expiry and issue date as yyyyMMdd, and
            // the birth date split into MMDD and year, converted from the card's month-first US
            // order as the test name says.
            Assert.Equal(("0411", "1949", "20220411", "20180326"), (DobMMDD_DL, DobYear_DL, Exp_DL, DocIssDate_DL));
            Assert.Equal(("F", "HZ", "BR", "064 in", "155"), (Sex_DL, Eye_DL, Hair_DL, Height_DL, Wt_DL));
            // Rank_DL must be an empty string, not null, for this sample.
            Assert.Equal(("C", "B", "NONE", "", "636041"), (Class_DL, Rest_DL, Endr_DL, Rank_DL, IsoBin_DL));
        }

        [Fact]
        public void OlderAamvaBarcodeSplitsTheFullName()
        {
            AndroidOSInitialization(Hex(AamvaHex));

            // The last name as the data holds it: the DAA field's part before its first '@'.
            string last = Encoding.ASCII.GetString(Hex(AamvaHex)).Split("DAA")[1].Split('@')[0];
            // The expected last name is cut from the raw bytes rather than typed out, so the test
            // stays tied to the data itself.
            Assert.Equal(("362832512", last, "TOM", "T"), (Dl_DL, Last_DL, First_DL, Mid_DL));
            Assert.Equal(("44 E 99TH ST APT 901", "NEW YORK", "NY", "10128"), (Addr_DL, City_DL, State_DL, Zip_DL));
            // Birth date, expiry and issue date come out in the same shapes as for the ANSI
            // header, whichever header was read.
            Assert.Equal(("0802", "1987", "20130507", "20001004"), (DobMMDD_DL, DobYear_DL, Exp_DL, DocIssDate_DL));
            Assert.Equal(("M", "DM"), (Sex_DL, Class_DL));
        }

        [Fact]
        public void MagneticStripeReadsAllThreeTracks()
        {
            AndroidOSInitialization(Hex(MagstripeHex));

            // The last name as track 1 holds it: the name field's part before its first '$'.
            string last = Encoding.ASCII.GetString(Hex(MagstripeHex)).Split('^')[1].Split('$')[0];
            // As for the AAMVA read, the expected last name is taken from the raw track data.
            Assert.Equal(("0324168363137", last, "CARD", "T"), (Dl_DL, Last_DL, First_DL, Mid_DL));
            // Only the first five characters of the ZIP are compared, so whatever follows them on
            // the stripe is not checked.
            Assert.Equal(("NAPLES", "FL", "34285", "636010"), (City_DL, State_DL, Zip_DL.Substring(0, 5), IsoBin_DL));
            // Birth month 99: the card expires on the birthday, in the expiry's month.
            Assert.Equal(("0517", "1965", "20070517"), (DobMMDD_DL, DobYear_DL, Exp_DL));
            // Height is expected as the bare digits "506", unlike the ANSI sample's "064 in".
            Assert.Equal(("M", "506", "E", "B"), (Sex_DL, Height_DL, Class_DL, Rest_DL));
        }

        [Fact]
        public void EachParseClearsTheFieldsOfTheLastOne()
        {
            // The ANSI read fills Country_DL and DocIssDate_DL, and the stripe read that follows
            // must blank them; these are the two fields checked for the reset the test name
            // claims.
            AndroidOSInitialization(Hex(AnsiHex));
            AndroidOSInitialization(Hex(MagstripeHex));

            Assert.Equal(("", ""), (Country_DL, DocIssDate_DL));
        }

        [Theory]
        [InlineData("P<UTOERIKSSON<<ANNA<MARIA<<<<<<<<<<<<<<<<<<<")]
        [InlineData("@\n\x1e\rANSI 63604")]
        public void UnrecognisedDataThrows(string text)
        {
            // ThrowsAny accepts any exception type, so only the failure itself is fixed, not its
            // kind; the cases are a line in another document format and an ANSI header cut short.
            Assert.ThrowsAny<Exception>(() => AndroidOSInitialization(Encoding.ASCII.GetBytes(text)));
        }
    }
}
