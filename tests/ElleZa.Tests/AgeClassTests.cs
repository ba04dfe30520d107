/*
 * Checks AgeClass's age arithmetic and status results with birth and expiry dates built relative
 * to today, so each case stays on the same side of a birthday or expiry whenever the tests run.
 * Most tests go through Checked. It builds an AgeClass from the alcohol and tobacco limits, passes
 * CheckAge the birth date split into MMdd and yyyy plus an expiry string, and asserts that the
 * check passed. The tests then read the properties and status methods that CheckAge left set.
 */
using System;
using Xunit;

namespace ElleZa.Tests
{
    // AgeClass: the age on the day, the birthday, the expiry and the under-age checks the scan screen runs.
    public class AgeClassTests
    {
        /// <summary>
        /// Read once for the whole class, so every birth and expiry date below is measured from the
        /// same day.
        /// </summary>
        static readonly DateTime Today = DateTime.Today;

        /// <summary>
        /// The defaults 21 and 18 are the alcohol and tobacco limits, passed to the constructor in
        /// that order; an empty expiry string still lets CheckAge succeed.
        /// </summary>
        static AgeClass Checked(DateTime dob, string exp, int alcohol = 21, int tobacco = 18)
        {
            var age = new AgeClass(alcohol, tobacco);
            // CheckAge takes the month and day as one four-digit string and the year on its own:
            // 11 April 1949 is "0411" and "1949".
            Assert.True(age.CheckAge(dob.ToString("MMdd"), dob.ToString("yyyy"), exp));
            return age;
        }

        [Fact]
        public void AgeCountsAYearOnlyFromTheBirthdayOn()
        {
            // Born 21 years ago tomorrow gives 20 whole years, which fails only the 21 alcohol
            // limit and not the 18 tobacco one.
            AgeClass dayBefore = Checked(Today.AddYears(-21).AddDays(1), "");
            Assert.Equal(20, dayBefore.Age_Year);
            Assert.True(dayBefore.UnderAAge());
            Assert.False(dayBefore.UnderTAge());

            // On the birthday itself the age is exactly 21 years, 0 months and 0 days, which is no
            // longer under 21.
            AgeClass birthday = Checked(Today.AddYears(-21), "");
            Assert.Equal((21, 0, 0), (birthday.Age_Year, birthday.Age_Month, birthday.Age_Day));
            Assert.False(birthday.UnderAAge());
            Assert.True(birthday.CalculateAgeStatusWhenNoExpiration());
            Assert.True(birthday.BirthDay);
            // SwipeStatus is newline-ended lines: the age result, the missing expiry, then the
            // birthday greeting, in that order.
            Assert.Equal("Age OK\nNo Expiration Date\nHappy Birthday\n", birthday.SwipeStatus);
        }

        [Fact]
        public void ExpiryDayItselfIsStillValid_TheDayAfterIsExpired()
        {
            // The card expires today, given as yyyyMMdd, and is still valid through that day; at
            // 30 years and 10 days old the check returns false, and AgeBracket follows the
            // whole-year age.
            AgeClass today = Checked(Today.AddYears(-30).AddDays(-10), Today.ToString("yyyyMMdd"));
            Assert.False(today.CalculateAgeStatusWDayExpiration());
            Assert.Equal(30, today.AgeBracket);

            // At 19 years and 10 days, with an expiry of yesterday, both problems land in
            // SwipeStatus, the under-21 line first, and the check returns true.
            AgeClass yesterday = Checked(Today.AddYears(-19).AddDays(-10), Today.AddDays(-1).ToString("yyyyMMdd"));
            Assert.True(yesterday.CalculateAgeStatusWDayExpiration());
            Assert.Equal(" Under 21\nID Expired\n", yesterday.SwipeStatus);
            Assert.Equal(19, yesterday.AgeBracket);
        }

        [Fact]
        public void ALimitOfZeroTurnsItsUnderAgeCheckOff()
        {
            // The holder is sixteen today: an alcohol limit of 0 disables that check, so UnderAAge
            // is false even below 21, while the tobacco limit of 18 still fails.
            AgeClass age = Checked(Today.AddYears(-16), "", alcohol: 0, tobacco: 18);
            Assert.False(age.UnderAAge());
            Assert.True(age.UnderTAge());
        }

        [Fact]
        public void ImpossibleBirthDatesFailTheCheckWithAgeZero()
        {
            // No month 13, a year out of range, under 5, over 100, letters from a misread day or year.
            foreach (var (mmdd, year) in new[] { ("1399", "1990"), ("0101", "1899"), ("0101", (Today.Year - 2).ToString()), ("0101", (Today.Year - 102).ToString()), ("12ab", "1990"), ("0101", "19a0") })
            {
                // A fresh AgeClass for each case, so the Age_Year of 0 comes from this failed
                // check; the expiry is valid, so only the birth date can fail it.
                var age = new AgeClass(21, 18);
                Assert.False(age.CheckAge(mmdd, year, "20300101"));
                Assert.Equal(0, age.Age_Year);
            }
        }

        [Fact]
        public void UnreadableExpiryIsNoExpiry()
        {
            var age = new AgeClass(21, 18);
            // A month of 13 and a letter inside the month both make the conversion return false.
            Assert.False(age.ConvertExpirationYYYYMMDD("20301301"));
            Assert.False(age.ConvertExpirationYYYYMMDD("20300a01"));
            // A four-character expiry still lets CheckAge pass on the birth date, but it leaves
            // the expiry year at 0 and the expiry check false, the same as no expiry.
            Assert.True(age.CheckAge("0101", "1980", "2030"));
            Assert.Equal(0, age.ID_EXP_Year);
            Assert.False(age.CalculateAgeStatusWDayExpiration());
        }
    }
}
