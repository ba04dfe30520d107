/*
 * Holds one verification result, filled by Json.NET from the JSON body the service returns, with
 * each reply field matched to a property by name.
 */
using System;

namespace BrabeNex
{
    public class TestedID
    {
        /// <summary>
        /// RunTestSync returns this object only when CustomerID is non-empty; a null or empty value
        /// makes it return null instead.
        /// </summary>
        public string CustomerID { get; set; }
        public string State { get; set; }
        public bool FormatTestResult { get; set; }
        public bool AboveOnePercent { get; set; }
        public bool CryptoTestResult { get; set; }
        public bool CryptoTestResultSpecified { get; set; }
        /// <summary>
        /// Fields missing from the reply keep their defaults: false, 0, null or DateTime.MinValue.
        /// </summary>
        public int Age { get; set; }
        public DateTime resultTime { get; set; }
        public float totalTime { get; set; }
        public DateTime IssueDate { get; set; }
        public string EncryptedRawData { get; set; }
        public bool ClassMatchFound { get; set; }
        public int MatchingTestID { get; set; }

        public string MatchingTestIDs { get; set; }
        public int UnknownValidityTestID { get; set; }
        public bool WithinTestDateRange { get; set; }
        public bool EyeColorMatchFound { get; set; }
        public bool RegexMatch { get; set; }
        public int TestValidity { get; set; }
        public bool IssuingStateMissing { get; set; }
        public bool DMVCheckFound { get; set; }
        public bool DMVCheckPassed { get; set; }
    }
}
