/*
 * Holds four strings set together by the four-argument constructor. The parameterless one sets all
 * four to empty text, not null.
 */
namespace ElleZa
{
    public class SysInfo
    {
        public string TID { get; set; }
        public string PID { get; set; }
        public string IID { get; set; }
        public string EID { get; set; }

        public SysInfo()
        {
            TID = "";
            PID = "";
            IID = "";
            EID = "";
        }

        public SysInfo(string t, string p, string i, string e)
        {
            TID = t;
            PID = p;
            IID = i;
            EID = e;
        }
    }
}
