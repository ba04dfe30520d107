/*
 * Records one scan: the dmv_check_performed and dmv_check_genuine flags, when the scan happened,
 * the stored raw data text and the customer identifier, kept both as a string and as the numeric
 * fingerprint. Two methods fill it, one from caller values and one with a fixed sample;
 * TorriRelSendObject owns an instance and calls the fixed one from its own PopulateWithSpoof.
 */
using System;

namespace AamvaHandler
{
    // ID_scan is a object used to store information about a scan and resulting fingerprint. 
    public class IDScan
    {
        public bool dmv_check_performed { get; set; }
        public bool dmv_check_genuine { get; set; }
        public DateTime date_of_scan { get; set; }
        public string encrypted_raw_data { get; set; }
        public string customer_id { get; set; }
        public long fingerprint { get; set; }

        /// <summary>
        /// Fixed sample values: performed true, genuine false, and the same digits in customer_id
        /// and fingerprint, matching the id_scan_fingerprint that
        /// AAMVACheckResultAlt.PopulateSpoofData writes.
        /// </summary>
        public void PopulateWithSpoof()
        {
            dmv_check_performed = true;
            dmv_check_genuine = false;
            // Taken from the local clock on each call rather than fixed like the other sample
            // values.
            date_of_scan = DateTime.Now;
            encrypted_raw_data = "jHMkl7Vyby6GhEfV12cJjZ+wEWLdSxjmsZvNA4nNddV7/8++ALVEMsKTmQcRlc1g2THonkrMEPJTbCEfDWl978tep9iZqfFpUIcNODluAvTeDX+crsXaj5GBxIdcbijganHXV0MqvDsJUkUbUlPoE6YGeXDMvRqDnNAOtRxzXE+R0MiCcxTos9Bg9ZatVG84iSSVqkNJJ9qCPEz48PFvsdg/qZj2IvwB99/vi3OAY8S/PFGExNXbe0BYEMWNcw9suAd8w9bLszBXaxYIPc6/W0exLfAZvUecseNdsTn/ZCqrC8p31jDWdpjlXlGQhN3Ynnl5aJcEmy20pLfEwd/laBI9cSGdBXpEiLSjn9ugt7HKw6Ue8XHn3uRaH27JQnbZQtgeK5AFsoKb2Rd2gef+qOnao23ZooNPjWXQ9H/5cM7sJJyep7oDAMtzBTSSRSD1ki3+Tn9Kkpp2LAVDEXf0i3jBUEgt42if0Tvub7iE0mqeh40+2ZwgCwzvbh2U2qOBC93Eh88AFchEkAF/un0WpT6iMqUoLCCzZq01t/cm4/hsvqMnz49q+yifcoUj/9lG1LNVZyF2YWKkDssYu+BpxeIY96j0kBgHor1E7AI3kGMqFh9o8wtZng+7tXFxisbNq1QwEgV0GJHtFJedPn5GKyHDlFHX0BSoX3jyNrHi2Q6FX4nRRlUFmoPhph4lZNRcYlh2ynAlntmjIRvfGBg1NMbZ+KFUOGek9CzvLztgFaoOrwDaN6smNV5945FW9NYZqU1xZnJa494QVm01y6c3DdyWsDzpvjETgBvEghZcBsQ6gWj1pUSz/uWnspdphAJRTDcrErFMWS+1jYIRMBJuBpXUNY+ajkOc0qijvRmgP+7ONccOYVIcMcqg2JeLkRU/53b3LNWWM9RgYEb+X5JU7sZ/v18e5YD4znAIw72r7Bnjms/PcbQQLdhHjMRJ36mrMyNRu3SDrmkEmm8skfT07XJ9kBLxEuRi7vbC8MlGci1z/YO94Vx7J3adUuAER2BZDxKqPNewHSFNDQK3OzmuxIal2oggAILUWL5PLQqTFFJhir+QZy251OjtyG+ODbPw4LHFQMyfgfd1cy9aloZUT28NiqHIEPg1duowQ8UvU15Wooy37du4NcHihblgDC1BWGay+FyEK0vQwmSxHFCw8zYGLjSo8hpPEINTs4mHpaO2zR8/bMS+M9eeqwJNhABoIbAGVlATF0KWTCKCHk3WtTLYKl492v6/ICD/5fHGnWARswege5tqYaHldlf2LBXQLwOvu4A3dU42vNySQgnGupvewSswk64r9E/jYC3tX/OUsho5OOEYE6oa2Hq0vnTPBpZp0eoZFwAMigkIvyavN2d0GuWEQyOnxe7k2cg2OJT7dsrJPgYSuyDzCkltQ6+bh9CzqLQK6a1KsWpx2rP+HcvKD6OCtCOtjAbPbkgQEcHZARqZ0EoSvE9sjZqZ7uV2RZ7b3oNsJLFAGMO62ACLkwJwoJscVcBjouzjzxfW9Iq7vFXmaWEozZnklcNLD/7aM9YXinp1JVls9F+3mFsLiwDRAN+18FoJEKX80oj22TDOWB1g28Z2C8uxedvhYvbKmYCrwbMmOFEwVkYM5mk96u4u/YgGnz/Zj9jxxM0iim5/Ky1+RQltkhm7TO6U2sEglcKerdqTChCMXL+ZHTOGYA==";
            customer_id = "12930912930123";
            fingerprint = 12930912930123;
        }

        /// <summary>
        /// Both customer_id and fingerprint come from customerID, so 42 gives "42" and 42.
        /// encrytedData is stored exactly as passed; nothing here encrypts or checks it.
        /// </summary>
        public void PopulateWithData(long customerID, string encrytedData, bool performed, bool genuine, DateTime date)
        {
            dmv_check_performed = performed;
            dmv_check_genuine = genuine;
            date_of_scan = date;
            encrypted_raw_data = encrytedData;
            customer_id = customerID.ToString();
            fingerprint = customerID;
        }
    }
}
