/*
 * Plain data holders with no logic of their own: DMVScanResult carries a state, a declared flag
 * and score, a set of per-field match flags and run bookkeeping, and DMVScanReturnHolder pairs one
 * such result with a ServiceSubscriptionData object. Every member is an auto-property with a
 * public get and set, so any code can fill or change them and nothing here checks the values.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Webkit;
using Android.Graphics;

namespace ElleZa
{
	/// <summary>
	/// Bundles one scan result with subscription data; both properties stay null until assigned.
	/// </summary>
	public class DMVScanReturnHolder
	{
		public DMVScanResult checkResult { get; set; }
		public ServiceSubscriptionData serviceSubscriptionData { get; set; }
	}
	/// <summary>
	/// Each property keeps its type default until set: strings and nullable flags start null,
	/// numbers start at zero and dates at DateTime.MinValue.
	/// </summary>
	public class DMVScanResult
	{
		public string CustomerID { get; set; } /**nullable**/
		public string State { get; set; }
		public bool DeclaredReal { get; set; }
		public double RealScore { get; set; }
		/// <summary>
		/// These nullable flags have three states, true, false or null, so code reading them must
		/// treat null separately from false.
		/// </summary>
		public bool? addressCityMatchIndicator { get; set; }
		public bool? addressLine1MatchIndicator { get; set; }
		public bool? addressLine2MatchIndicator { get; set; }
		public bool? addressStateCodeMatchIndicator { get; set; }
		public bool? addressZip4MatchIndicator { get; set; }
		public bool? addressZip5MatchIndicator { get; set; }
		public bool? documentCategoryMatchIndicator { get; set; }
		public bool? driversLicenseExpirationDateMatchIndicator { get; set; }
		public bool? driversLicenseIssueDateMatchIndicator { get; set; }
		public bool? driversLicenseNumberMatchIndicator { get; set; }
		public bool? personBirthDateMatchIndicator { get; set; }
		public bool? personEyeColorMatchIndicator { get; set; }
		public bool? personFirstNameExactMatchIndicator { get; set; }
		public bool? personFirstNameFuzzyAlternateMatchIndicator { get; set; }
		public bool? personFirstNameFuzzyPrimaryMatchIndicator { get; set; }
		public bool? personHeightMatchIndicator { get; set; }
		public bool? personLastNameExactMatchIndicator { get; set; }
		public bool? personLastNameFuzzyAlternateMatchIndicator { get; set; }
		public bool? personLastNameFuzzyPrimaryMatchIndicator { get; set; }
		public bool? personMiddleInitialMatchIndicator { get; set; }
		public bool? personMiddleNameExactMatchIndicator { get; set; }
		public bool? personMiddleNameFuzzyAlternateMatchIndicator { get; set; }
		public bool? personMiddleNameFuzzyPrimaryMatchIndicator { get; set; }
		public bool? personNameSuffixMatchIndicator { get; set; }
		public bool? personSexCodeMatchIndicator { get; set; }
		public bool? personWeightMatchIndicator { get; set; }
		public bool? replay { get; set; }
		public string transactionLocatorId { get; set; }
		/// <summary>
		/// numberOfRepeats and the two run dates are independent properties, and no code in this
		/// class keeps them consistent with each other.
		/// </summary>
		public int numberOfRepeats { get; set; }
		public DateTime dateFirstRun { get; set; }
		public DateTime dateLastRun { get; set; }
	}
}
