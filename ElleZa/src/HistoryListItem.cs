/*
 * String-only record describing one person's history row, with dates and visit counts kept as text
 * rather than as typed values.
 */
namespace ElleZa
{
    public class HistoryListItem
    {
        public string DOBID { get; set; }

        public string Name { get; set; }

        public string DOB { get; set; }

        public string Tags { get; set; }

        public string Gender { get; set; }

        public string LastVisit { get; set; }

        public string VisitsCount { get; set; }
    }
}
