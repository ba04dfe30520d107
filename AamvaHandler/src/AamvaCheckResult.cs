/*
 * Holds the outcome of one check as it arrives inside the ValidationResponse JSON: the customer
 * and state, a declared flag and score, one nullable flag per compared field, run bookkeeping and
 * a row number. AAMVACheckResultAlt.PopulateDataAamvaResponse copies it member by member into the
 * shape sent onward, so a member added here needs a matching line there to travel.
 */
using System;

namespace AamvaHandler
{
    public class AamvaCheckResult
    {
        public string CustomerID { get; set; }
        public string State { get; set; }
        public bool DeclaredReal { get; set; }
        public double RealScore { get; set; }
        /// <summary>
        /// Each indicator is nullable: when the JSON omits a key or sends null, Newtonsoft leaves
        /// it null, and that null stays distinct from false through every copy.
        /// </summary>
        public bool? address_city_match_indicator { get; set; }
        public bool? address_line1_match_indicator { get; set; }
        public bool? address_line2_match_indicator { get; set; }
        public bool? address_state_code_match_indicator { get; set; }
        public bool? address_zip4_match_indicator { get; set; }
        public bool? address_zip5_match_indicator { get; set; }
        public bool? document_category_match_indicator { get; set; }
        public bool? drivers_license_expiration_date_match_indicator { get; set; }
        public bool? drivers_license_issue_date_match_indicator { get; set; }
        public bool? drivers_license_number_match_indicator { get; set; }
        public bool? person_birth_date_match_indicator { get; set; }
        /// <summary>
        /// This is a public field rather than a property; Newtonsoft.Json reads and writes public
        /// fields by default, and the copy into AAMVACheckResultAlt reads it like the others.
        /// </summary>
        public bool? person_eye_color_match_indicator;
        public bool? person_first_name_exact_match_indicator { get; set; }
        public bool? person_first_name_fuzzy_alternate_match_indicator { get; set; }
        public bool? person_first_name_fuzzy_primary_match_indicator { get; set; }
        public bool? person_height_match_indicator { get; set; }
        public bool? person_last_name_exact_match_indicator { get; set; }
        public bool? person_last_name_fuzzy_alternate_match_indicator { get; set; }
        public bool? person_last_name_fuzzy_primary_match_indicator { get; set; }
        public bool? person_middle_initial_match_indicator { get; set; }
        public bool? person_middle_name_exact_match_indicator { get; set; }
        public bool? person_middle_name_fuzzy_alternate_match_indicator { get; set; }
        public bool? person_middle_name_fuzzy_primary_match_indicator { get; set; }
        public bool? person_name_suffix_match_indicator { get; set; }
        public bool? person_sex_code_match_indicator { get; set; }
        public bool? person_weight_match_indicator { get; set; }
        public bool? replay { get; set; }
        public string transaction_locator_id { get; set; }
        public int numberOfRepeats { get; set; }
        public DateTime dateFirstRun { get; set; }
        public DateTime dateLastRun { get; set; }
        public long id_scan_fingerprint { get; set; }
        /// <summary>
        /// An int here; PopulateDataAamvaResponse widens it to long and writes it to both RowID and
        /// id_scan_id.
        /// </summary>
        public int RowID { get; set; }
    }
}
