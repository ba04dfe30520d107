/*
 * Computes a person's age in years, months and days from birth-date strings and checks an ID
 * expiry date, then turns the age into a bracket code and a multi-line status text measured
 * against two age thresholds. CheckAge parses the month/day, year and expiry parts into fields and
 * then runs CalculateAge against DateTime.Now. The caller then picks
 * CalculateAgeStatusWDayExpiration or CalculateAgeStatusWhenNoExpiration, which both go through
 * SetAgeCode and SetSwipeStatus. Every step reads and writes the shared fields, so CheckAge must
 * run before either status method.
 */
using System;

namespace ElleZa
{
	public class AgeClass
	{
		private int mID_DOB_Year = 0;
		private int mID_DOB_Month = 0;
		private int mID_DOB_Day = 0;
		private int mID_EXP_Year = 0;
		private int mID_EXP_Month = 0;
		private int mID_EXP_Day = 0;
		/// <summary>
		/// Filled by CalculateAge; a failed calculation sets Age_Year to 0 and month and day to -1.
		/// </summary>
		private int mAge_Year = 0;
		private int mAge_Month = 0;
		private int mAge_Day = 0;
		/// <summary>
		/// Built by SetSwipeStatus as newline-terminated lines, and reset to empty by both status
		/// methods.
		/// </summary>
		private string mSwipeStatus = "";
		private int mAgeCode = 0;
		/// <summary>
		/// Thresholds in whole years; UnderAAge and UnderTAge treat 0 as no limit.
		/// </summary>
		private int mAlcoholAge = 0;
		private int mTobaccoAge = 0;
		private bool mbIDExpired = false;
		private bool mbBirthDay = false;


		public AgeClass(int AlcoholAge, int TobaccoAge)
		{
			mAlcoholAge = AlcoholAge;
			mTobaccoAge = TobaccoAge;
		}
		public string SwipeStatus
		{
			get { return mSwipeStatus; }
			set { mSwipeStatus = value; }
		}
		public int AgeBracket
		{
			get { return mAgeCode; }
			set { mAgeCode = value; }
		}

		public int AlcoholAge
		{
			get { return mAlcoholAge; }
			set { mAlcoholAge = value; }
		}
		public int TobaccoAge
		{
			get { return mTobaccoAge; }
			set { mTobaccoAge = value; }
		}
		public int Age_Year
		{
			get { return mAge_Year; }
			set { mAge_Year = value; }
		}
		public int Age_Month
		{
			get { return mAge_Month; }
			set { mAge_Month = value; }
		}
		public int Age_Day
		{
			get { return mAge_Day; }
			set { mAge_Day = value; }
		}
		public int ID_DOB_Year
		{
			get { return mID_DOB_Year; }
			set { mID_DOB_Year = value; }
		} 
		public int ID_DOB_Month
		{
			get { return mID_DOB_Month; }
			set { mID_DOB_Month = value; }
		}
		public int ID_DOB_Day
		{
			get { return mID_DOB_Day; }
			set { mID_DOB_Day = value; }
		}
		public int ID_EXP_Year
		{
			get { return mID_EXP_Year; }
			set { mID_EXP_Year = value; }
		}
		public int ID_EXP_Month
		{
			get { return mID_EXP_Month; }
			set { mID_EXP_Month = value; }
		}
		public int ID_EXP_Day
		{
			get { return mID_EXP_Day; }
			set { mID_EXP_Day = value; }
		}
		public bool IDExpired
		{
			get { return mbIDExpired; }
			set { mbIDExpired = value; }
		}
		public bool BirthDay
		{
			get { return mbBirthDay; }
			set { mbBirthDay = value; }
		}

		/// <summary>
		/// Clears every parsed date field first, so a failed parse cannot leave values from an
		/// earlier call. The result depends only on the two birth-date parses and CalculateAge; the
		/// expiry parse only fills the expiry fields, which stay 0 when it fails.
		/// </summary>
		public bool CheckAge(string dobMMDD, string dobYear, string expYYMMDD)
		{
			bool bret = true;
			mID_DOB_Year = 0;
			mID_DOB_Month = 0;
			mID_DOB_Day = 0;
			mID_EXP_Year = 0;
			mID_EXP_Month = 0;
			mID_EXP_Day = 0;
			bret = ConvertDOBMD(dobMMDD);
			if (bret) bret = ConvertDOBYear(dobYear);
			if(bret) ConvertExpirationYYYYMMDD(expYYMMDD);
			if(bret)
			{
				bret = CalculateAge();
				
			}
			return bret;
		}
		/// <summary>
		/// Compares whole years only, so someone one day short of the threshold birthday still
		/// counts as under it.
		/// </summary>
		public bool UnderAAge()
		{
			if (AlcoholAge != 0)
			{
				if (Age_Year < AlcoholAge) {
					return true;
				}
			}
			return false;
		}
		public bool UnderTAge()
		{
			if (TobaccoAge != 0)
			{
				if (Age_Year < TobaccoAge) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Needs exactly four characters between 1900 and 2099 by string comparison. A failed
		/// TryParse writes 0, so non-numeric text also returns false with the year left at 0.
		/// </summary>
		public bool ConvertDOBYear(string dobyear)
		{
			mID_DOB_Year = 0;
			bool bret = false;
			if (dobyear == null) return bret;
			if (dobyear.Length == 4)
			{
				if (dobyear.CompareTo("1900") >= 0 && dobyear.CompareTo("2099") <= 0) int.TryParse(dobyear, out mID_DOB_Year);
				if (mID_DOB_Year != 0) bret = true;
			}
			return bret;
		}

		public bool ConvertDOBMD(string dobMMDD)
		{
			bool bret = false;
			if (dobMMDD == null) return bret;
			if (dobMMDD.Length == 4)
			{
				mID_DOB_Day = 0;
				mID_DOB_Month = 0;
				string month = dobMMDD.Substring(0, 2);
				string day = dobMMDD.Substring(2, 2);
				// Non-digit text in either part makes this method return false.
				short sMonth, sDay;
				if (!short.TryParse(month, out sMonth) || !short.TryParse(day, out sDay)) { bret = false; return bret; }
				mID_DOB_Month = sMonth;
				mID_DOB_Day = sDay;
				// Only ranges are checked, not month lengths, so 0231 is accepted.
				if (mID_DOB_Month < 1 || mID_DOB_Month > 12) { bret = false; return bret; }
				if (mID_DOB_Day < 1 || mID_DOB_Day > 31) { bret = false; return bret; }
				if (mID_DOB_Month > 0 && mID_DOB_Day > 0) bret = true;
			}
			return bret;
		}

		/// <summary>
		/// Reads a YYMM form: the two-digit year is stored as is, so 2712 gives year 27 and month
		/// 12, and the day field is untouched. Success depends only on the month.
		/// </summary>
		public bool ConvertExpiration(string exp)
		{
			bool bret = false;
			if (exp == null) return bret;
			if (exp.Length == 4)
			{
				mID_EXP_Month = 0;
				string year = exp.Substring(0, 2);
				string month = exp.Substring(2, 2);
				if (year.CompareTo("00") >= 0 && year.CompareTo("99") <= 0) mID_EXP_Year = Convert.ToInt16(year);
				if (month.CompareTo("01") >= 0 && month.CompareTo("12") <= 0) mID_EXP_Month = Convert.ToInt16(month);
				if (mID_EXP_Month != 0) bret = true;
			}
			return bret;
		}

		public bool ConvertExpirationYYYYMMDD(string exp)
		{
			bool bret = false;
			if (exp == null) return bret;
			if (exp.Length == 8)
			{
				mID_EXP_Year = 0;
				mID_EXP_Month = 0;
				mID_EXP_Day = 0;
				string year = exp.Substring(0, 4);
				string month = exp.Substring(4, 2);
				string day = exp.Substring(6, 2);
				if (year.CompareTo("1900") >= 0 && year.CompareTo("2099") <= 0) int.TryParse(year, out mID_EXP_Year);
				// int.TryParse accepts leading whitespace, so a space-padded part such as " 5"
				// parses to 5 once it passes the range comparison. All three parts must end
				// non-zero for true.
				if (month.CompareTo(" 1") >= 0 && month.CompareTo("12") <= 0) int.TryParse(month, out mID_EXP_Month);
				if (day.CompareTo(" 1") >= 0 && day.CompareTo("31") <= 0) int.TryParse(day, out mID_EXP_Day);
				if (mID_EXP_Month != 0 && mID_EXP_Day != 0 && mID_EXP_Year != 0) bret = true;
			}
			return bret;
		}
		
		/// <summary>
		/// Subtracts each date part from today's and borrows from the next larger unit when a part
		/// goes negative. Year differences outside 5 to 100 fail and set the failure sentinels.
		/// </summary>
		private bool CalculateAge()
		{

            bool bret = true;

            if (this.mID_DOB_Year == 0)//this one being missing causes no age bracket to be calculated
            {
                bret = false;
                return bret;
            }
            DateTime currentDateTime = DateTime.Now;
            int day = currentDateTime.Day;
			int month = currentDateTime.Month;
			int year = currentDateTime.Year;
			Age_Year = year - mID_DOB_Year;
			if (Age_Year <= 0) { Age_Year = 0; Age_Month = -1; Age_Day = -1; bret = false; return bret; }
			if (Age_Year < 5 || Age_Year > 100) { Age_Year = 0; Age_Month = -1; Age_Day = -1; bret = false; return bret; }
			// Borrow example: birth month 10 and current month 4 give -6, which becomes 6 months
			// with one year taken off.
			Age_Month = month - mID_DOB_Month;
			if (Age_Month < 0)
            {
				Age_Month = Age_Month + 12;
				Age_Year = Age_Year - 1;
			}
			// Same month but an earlier current day means the birthday is still ahead, so one year
			// is taken off and 12 months are added. The day borrow below then brings the months
			// down to 11.
			if (Age_Month == 0)
			{
				if ((day - mID_DOB_Day) < 0)
				{
					Age_Year -= 1;
					Age_Month += 12;
				}
			}
			if (Age_Month > 12) { Age_Year = 0; Age_Month = -1; Age_Day = -1; bret = false; return bret; }
			Age_Day = day - mID_DOB_Day;
			// Example: born on day 20 of month 3, today is day 10 of month 3, 30 years apart. The
			// same-month step gives 29 years and 12 months. Then 10-20 = -10, plus 31 for month 3,
			// gives 21 days, and the months drop to 11. The borrowed length follows the birth
			// month, with 28 for month 2.
			if (Age_Day < 0)
			{
				switch (mID_DOB_Month)
				{
					case 1: Age_Day += 31;break;
					case 2: Age_Day += 28; break;
					case 3: Age_Day += 31; break;
					case 4: Age_Day += 30; break;
					case 5: Age_Day += 31; break;
					case 6: Age_Day += 30; break;
					case 7: Age_Day += 31; break;
					case 8: Age_Day += 31; break;
					case 9: Age_Day += 30; break;
					case 10: Age_Day += 31; break;
					case 11: Age_Day += 31; break;
					case 12: Age_Day += 31; break;
				}
				Age_Month -= 1;
			}
			if (Age_Day < 0 || Age_Day > 31) { Age_Year = 0; Age_Month = -1; Age_Day = -1; bret = false; return bret; }
			return bret;
		}

		/// <summary>
		/// An expiry year of 0 returns false at once, with age code 0 and an empty status.
		/// Otherwise year, then month, then day are compared, so an ID expiring today is not
		/// expired. Returns the expired flag.
		/// </summary>
		public bool CalculateAgeStatusWDayExpiration()
		{
			IDExpired = false;
			mAgeCode = 0;
			SwipeStatus = "";
			if (ID_EXP_Year == 0) return IDExpired;
			DateTime currentDateTime = DateTime.Now;
			int day = currentDateTime.Day;
			int month = currentDateTime.Month;
			int year = currentDateTime.Year;
			if((ID_EXP_Year - year)<0) IDExpired = true;
			if ((ID_EXP_Year - year) == 0 && (ID_EXP_Month - month) < 0) IDExpired = true;
			if ((ID_EXP_Year - year) == 0 && (ID_EXP_Month - month) == 0 && (ID_EXP_Day - day) < 0) IDExpired = true;
			SetAgeCode();
			SetSwipeStatus(true);
			return IDExpired;
		}

		/// <summary>
		/// Age_Year 0 is the value a failed CalculateAge leaves, so in that case the status stays
		/// empty and false is returned.
		/// </summary>
		public bool CalculateAgeStatusWhenNoExpiration()
		{
			IDExpired = false;
			mAgeCode = 0;
			SwipeStatus = "";
			bool bret = false;
			if (Age_Year == 0) return bret;
			SetAgeCode();
			SetSwipeStatus(false);
			return true;
		}

        /// <summary>
        /// BirthDay is set only when the month and day differences are both 0, that is, on the
        /// birth date itself. The status gets one Under line for each threshold not met. It gets
        /// Age OK only when the ID is unexpired and both thresholds are met. A zero threshold never
        /// adds an Under line.
        /// </summary>
        public void SetSwipeStatus(bool bHaveExpiration)
        {
            BirthDay = false;
            SwipeStatus = "";
            if (Age_Day == 0 && Age_Month == 0)
            {
                BirthDay = true;
            }

            if (Age_Year < AlcoholAge) mSwipeStatus = mSwipeStatus + " Under " + AlcoholAge.ToString() + "\n";
            if (Age_Year < TobaccoAge) mSwipeStatus = mSwipeStatus + " Under " + TobaccoAge.ToString() + "\n";
            if (!IDExpired && Age_Year >= AlcoholAge && Age_Year >= TobaccoAge) mSwipeStatus += "Age OK\n";
            if (!bHaveExpiration) mSwipeStatus += "No Expiration Date\n";
            if (IDExpired) mSwipeStatus += "ID Expired\n";
            if (BirthDay)
            {
                mSwipeStatus += "Happy Birthday\n";
            }
		}


		/// <summary>
		/// Under 16 gives 15, ages 16 to 29 give their own value, and 30 or more gives 30. For
		/// example, 45 gives 30 and 10 gives 15.
		/// </summary>
		private void SetAgeCode()
		{
			int iAgeCode = 0;
			if (Age_Year < 16) iAgeCode = 15;
			if (Age_Year >= 16 && Age_Year < 17) iAgeCode = 16;
			if (Age_Year >= 17 && Age_Year < 18) iAgeCode = 17;
			if (Age_Year >= 18 && Age_Year < 19) iAgeCode = 18;
			if (Age_Year >= 19 && Age_Year < 20) iAgeCode = 19;
			if (Age_Year >= 20 && Age_Year < 21) iAgeCode = 20;
			if (Age_Year >= 21 && Age_Year < 22) iAgeCode = 21;
			if (Age_Year >= 22 && Age_Year < 23) iAgeCode = 22;
			if (Age_Year >= 23 && Age_Year < 24) iAgeCode = 23;
			if (Age_Year >= 24 && Age_Year < 25) iAgeCode = 24;
			if (Age_Year >= 25 && Age_Year < 26) iAgeCode = 25;
			if (Age_Year >= 26 && Age_Year < 27) iAgeCode = 26;
			if (Age_Year >= 27 && Age_Year < 28) iAgeCode = 27;
			if (Age_Year >= 28 && Age_Year < 29) iAgeCode = 28;
			if (Age_Year >= 29 && Age_Year < 30) iAgeCode = 29;
			if (Age_Year >= 30 ) iAgeCode = 30;

	
			mAgeCode = iAgeCode;
		}

	}
}
