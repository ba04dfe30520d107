/*
 * Carries one alert's code, message, expiration type, expiration date and duration, built empty,
 * from explicit values or from a TagCodeFromServer.
 */
using System;

namespace ElleZa
{
    public class AlertCode
    {
        public string Code { get; set; }
        public string Message { get; set; }
        public string ExpType { get; set; }
        public DateTime Expiration { get; set; }
        public int Duration { get; set; }

        public AlertCode()
        {
            Code = "";
            Message = "";
            ExpType = "";
            // The default expiration is 365,000 days after the local time at construction.
            Expiration = DateTime.Now + new TimeSpan(365000, 0, 0, 0,0);
            Duration = 0;
        }

        public AlertCode (string c, string m, string expty, DateTime exp, int dur)
        {
            Code = c;
            Message = m;
            ExpType = expty;
            Expiration = exp;
            Duration = dur;
        }

        /// <summary>
        /// Code goes through ToString while the other values are copied as they are; a null tcfs
        /// throws NullReferenceException.
        /// </summary>
        public AlertCode(TagCodeFromServer tcfs)
        {
            Code = tcfs.Code.ToString();
            Message = tcfs.Message;
            ExpType = tcfs.ExpirationType;
            Expiration = tcfs.ExpirationDate;
            Duration = tcfs.Duration;
        }
    }
}
