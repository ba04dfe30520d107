/*
 * Holds one record of five string properties, which the five-argument constructor assigns
 * positionally in declaration order; the parameterless constructor leaves every one of them null.
 */
using Android.OS;
using Android.Widget;
using Android.Util;
using Android.Graphics;

namespace ElleZa
{
    public class BannedVIP
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string DLNumber { get; set; }
        public string DOB { get; set; }
        public string Code { get; set; }

        public BannedVIP()
        {

        }

        public BannedVIP(string l, string f, string n, string d, string c)
        {
            LastName = l;
            FirstName = f;
            DLNumber = n;
            DOB = d;
            Code = c;
        }
    }
}
