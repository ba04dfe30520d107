/*
 * Defines the object RequestValidationForTorriRel deserializes: a TorriRelSendObject holding an
 * IDScan, a flattened copy of a check result and a device id. AAMVACheckResultAlt is filled either
 * from an AamvaCheckResult plus a customer number or with fixed sample values, and
 * TorriRelSendObject.PopulateWithSpoof fills both children with their samples. All members here
 * are public fields, which Newtonsoft.Json serializes and populates by default.
 */
using System;

namespace AamvaHandler
{
    /// <summary>
    /// Field-based copy of AamvaCheckResult used inside TorriRelSendObject. RowID is a long here
    /// but an int in the source; id_scan_id has no counterpart there.
    /// </summary>
    public class AAMVACheckResultAlt
    {
        /// <summary>
        /// Public fields rather than properties, unlike AamvaCheckResult; Newtonsoft.Json treats
        /// both alike, so the JSON keys are the field names below.
        /// </summary>
        public long id_scan_fingerprint;
        public string CustomerID;
        public string State;
        public bool DeclaredReal;
        public double RealScore;
        public bool? address_city_match_indicator;
        public bool? address_line1_match_indicator;
        public bool? address_line2_match_indicator;
        public bool? address_state_code_match_indicator;
        public bool? address_zip4_match_indicator;
        public bool? address_zip5_match_indicator;
        public bool? document_category_match_indicator;
        public bool? drivers_license_expiration_date_match_indicator;
        public bool? drivers_license_issue_date_match_indicator;
        public bool? drivers_license_number_match_indicator;
        public bool? person_birth_date_match_indicator;
        public bool? person_eye_color_match_indicator;
        public bool? person_first_name_exact_match_indicator;
        public bool? person_first_name_fuzzy_alternate_match_indicator;
        public bool? person_first_name_fuzzy_primary_match_indicator;
        public bool? person_height_match_indicator;
        public bool? person_last_name_exact_match_indicator;
        public bool? person_last_name_fuzzy_alternate_match_indicator;
        public bool? person_last_name_fuzzy_primary_match_indicator;
        public bool? person_middle_initial_match_indicator;
        public bool? person_middle_name_exact_match_indicator;
        public bool? person_middle_name_fuzzy_alternate_match_indicator;
        public bool? person_middle_name_fuzzy_primary_match_indicator;
        public bool? person_name_suffix_match_indicator;
        public bool? person_sex_code_match_indicator;
        public bool? person_weight_match_indicator;
        public bool? replay;
        public string transaction_locator_id;
        public int numberOfRepeats;
        public DateTime dateFirstRun;
        public DateTime dateLastRun;
        public long RowID;
        public long id_scan_id;

        /// <summary>
        /// Copies aAMVACheckResult member by member, except that id_scan_fingerprint and CustomerID
        /// come from customerID rather than from the source's own members; customerID 42 gives 42
        /// and "42" whatever the source held. A null aAMVACheckResult throws at the State line,
        /// after those two fields have already been written.
        /// </summary>
        public void PopulateDataAamvaResponse(AamvaCheckResult aAMVACheckResult, long customerID)
        {
            id_scan_fingerprint = customerID;
            CustomerID = customerID.ToString();
            State = aAMVACheckResult.State;
            DeclaredReal = aAMVACheckResult.DeclaredReal;
            RealScore =  aAMVACheckResult.RealScore;
            numberOfRepeats = aAMVACheckResult.numberOfRepeats;
            dateFirstRun = aAMVACheckResult.dateFirstRun;
            dateLastRun = aAMVACheckResult.dateLastRun;
            // RowID widens from int to long, and id_scan_id receives the same number, so the two
            // are equal after this method.
            RowID = aAMVACheckResult.RowID;
            id_scan_id = aAMVACheckResult.RowID;

            // Nullable indicators are copied as they are, so null stays null rather than becoming
            // false.
            address_city_match_indicator = aAMVACheckResult.address_city_match_indicator;
            address_line1_match_indicator = aAMVACheckResult.address_line1_match_indicator;
            address_line2_match_indicator = aAMVACheckResult.address_line2_match_indicator;      
            address_state_code_match_indicator = aAMVACheckResult.address_state_code_match_indicator;
            address_zip4_match_indicator = aAMVACheckResult.address_zip4_match_indicator;
            address_zip5_match_indicator = aAMVACheckResult.address_zip5_match_indicator;
            document_category_match_indicator = aAMVACheckResult.document_category_match_indicator;
            drivers_license_expiration_date_match_indicator = aAMVACheckResult.drivers_license_expiration_date_match_indicator;
            drivers_license_issue_date_match_indicator = aAMVACheckResult.drivers_license_issue_date_match_indicator;
            drivers_license_number_match_indicator = aAMVACheckResult.drivers_license_number_match_indicator;
            person_birth_date_match_indicator = aAMVACheckResult.person_birth_date_match_indicator;
            // The source member is a field, not a property; it is read the same way.
            person_eye_color_match_indicator = aAMVACheckResult.person_eye_color_match_indicator;
            person_first_name_exact_match_indicator = aAMVACheckResult.person_first_name_exact_match_indicator;
            person_first_name_fuzzy_alternate_match_indicator = aAMVACheckResult.person_first_name_fuzzy_alternate_match_indicator;
            person_first_name_fuzzy_primary_match_indicator = aAMVACheckResult.person_first_name_fuzzy_primary_match_indicator;
            person_height_match_indicator = aAMVACheckResult.person_height_match_indicator;
            person_last_name_exact_match_indicator = aAMVACheckResult.person_last_name_exact_match_indicator;
            person_last_name_fuzzy_alternate_match_indicator = aAMVACheckResult.person_last_name_fuzzy_alternate_match_indicator;
            person_last_name_fuzzy_primary_match_indicator = aAMVACheckResult.person_last_name_fuzzy_primary_match_indicator;
            person_middle_initial_match_indicator = aAMVACheckResult.person_middle_initial_match_indicator;
            person_middle_name_exact_match_indicator = aAMVACheckResult.person_middle_name_exact_match_indicator;
            person_middle_name_fuzzy_alternate_match_indicator = aAMVACheckResult.person_middle_name_fuzzy_alternate_match_indicator;
            person_middle_name_fuzzy_primary_match_indicator = aAMVACheckResult.person_middle_name_fuzzy_primary_match_indicator;
            person_name_suffix_match_indicator = aAMVACheckResult.person_name_suffix_match_indicator;
            person_sex_code_match_indicator = aAMVACheckResult.person_sex_code_match_indicator;
            person_weight_match_indicator = aAMVACheckResult.person_weight_match_indicator;
            replay = aAMVACheckResult.replay;
            // A member added to AamvaCheckResult needs a line here as well, or it stays at its
            // default in the copy.
            transaction_locator_id = aAMVACheckResult.transaction_locator_id;
        }

        /// <summary>
        /// Fixed sample: true for the address, license, birth date and exact-name flags, null for
        /// the middle-name, suffix, fuzzy-name and weight flags, one run, and a fingerprint
        /// matching IDScan.PopulateWithSpoof.
        /// </summary>
        public void PopulateSpoofData()
        {
            id_scan_fingerprint = 12930912930123;
            CustomerID = "12930912930123";
            State = "OH";
            DeclaredReal = true;
            // The integer 90 converts implicitly to the double field.
            RealScore = 90;
            address_city_match_indicator = true;
            address_line1_match_indicator = true;
            address_line2_match_indicator = null;
            address_state_code_match_indicator = true;
            address_zip4_match_indicator = true;
            address_zip5_match_indicator = true;
            document_category_match_indicator = null;
            drivers_license_expiration_date_match_indicator = true;
            drivers_license_issue_date_match_indicator = true;
            drivers_license_number_match_indicator = true;
            person_birth_date_match_indicator = true;
            person_eye_color_match_indicator = true;
            person_first_name_exact_match_indicator = true;
            person_first_name_fuzzy_alternate_match_indicator = null;
            person_first_name_fuzzy_primary_match_indicator = null;
            person_height_match_indicator = true;
            person_last_name_exact_match_indicator = true;
            person_last_name_fuzzy_alternate_match_indicator = null;
            person_last_name_fuzzy_primary_match_indicator = null;
            person_middle_initial_match_indicator = null;
            person_middle_name_exact_match_indicator = null;
            person_middle_name_fuzzy_alternate_match_indicator = null;
            person_middle_name_fuzzy_primary_match_indicator = null;
            person_name_suffix_match_indicator = null;
            person_sex_code_match_indicator = true;
            person_weight_match_indicator = null;
            replay = false;
            transaction_locator_id = "gV5IZvp4BQ9GGHCL11Ry";
            numberOfRepeats = 1;
            // The clock is read twice, so dateLastRun can be a few ticks later than dateFirstRun.
            dateFirstRun = DateTime.Now;
            dateLastRun = DateTime.Now;
            // Unlike PopulateDataAamvaResponse, which gives RowID and id_scan_id the same value,
            // the sample gives them different numbers.
            RowID = 28;
            id_scan_id = 9368756;
        }
    }

    public class TorriRelSendObject
    {
        public IDScan id_scan;
        public AAMVACheckResultAlt aamva_check_result;
        /// <summary>
        /// Neither populate method writes this; it stays null unless a caller sets it or the JSON
        /// carries it.
        /// </summary>
        public string device_id;

        /// <summary>
        /// Creating both children up front lets PopulateWithSpoof and callers write into them
        /// without null checks, and lets RequestValidationForTorriRel return a usable object when
        /// nothing was parsed. When JSON is deserialized into it, keys missing from the JSON leave
        /// these empty instances in place.
        /// </summary>
        public TorriRelSendObject()
        {
            id_scan = new IDScan();
            aamva_check_result = new AAMVACheckResultAlt();
        }

        /// <summary>
        /// Delegates to each child's sample method and leaves device_id untouched.
        /// </summary>
        public void PopulateWithSpoof()
        {
            id_scan.PopulateWithSpoof();
            aamva_check_result.PopulateSpoofData();
        }
    }
}
