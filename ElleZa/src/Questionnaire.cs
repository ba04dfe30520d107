/*
 * Carries questionnaire traffic: a request holding only login details, a reply listing
 * questionnaires, and a submission pairing login details with flat answer records.
 * SimpleQuestionResponse copies the same thirteen members from either QuestionnaireResponse or
 * QuestionnaireResponseToServer. Both source shapes therefore reduce to one record type for
 * sending.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

// Sending Questionnaire Questions and Recieving Response from the server
namespace ElleZa 
{
    // Request Questionnaire from the server
    public class RequestQuestionnaireSendObject
    {
        public LoginInfo loginInfo { get; set; }
    }
    // Interacting with Questions
    public class RequestQuestionnaireReturnObject
    {
        public List<Questionnaire> Questionnaires { get; set; }
    }

    // Send Answers to the server
    public class SubmitQuestionnaireResponse
    {
        public LoginInfo loginInfo { get; set; }
        public List<SimpleQuestionResponse> QuestionnaireResponses { get; set; }
    }

    /// <summary>
    /// Each record holds one prompt and answer, with the respondent's name, address fields, device
    /// and submission time carried on it.
    /// </summary>
    public class SimpleQuestionResponse
    {
        public string WholeResponseID { get; set; }
        public string CustomerID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }
        public string DOB { get; set; }
        public string DeviceID { get; set; }
        public int QuestionnaireID { get; set; }
        public string QuestionnairePrompt { get; set; }
        public string QuestionnaireAnswer { get; set; }
        public DateTime TimeSubmitted { get; set; }

        /// <summary>
        /// Leaves every member at its default: null strings, 0 for QuestionnaireID and
        /// DateTime.MinValue for TimeSubmitted.
        /// </summary>
        public SimpleQuestionResponse()
        {

        }

        /// <summary>
        /// Copies member by member, and a null qr throws NullReferenceException on the first read.
        /// A member added to this class must be copied here and in the other copying constructor to
        /// keep both in step.
        /// </summary>
        public SimpleQuestionResponse(QuestionnaireResponse qr)
        {
            WholeResponseID = qr.WholeResponseID;
            CustomerID = qr.CustomerID;
            FirstName = qr.FirstName;
            LastName = qr.LastName;
            City = qr.City;
            State = qr.State;
            Zipcode = qr.Zipcode;
            DOB = qr.DOB;
            DeviceID = qr.DeviceID;
            QuestionnaireID = qr.QuestionnaireID;
            QuestionnairePrompt = qr.QuestionnairePrompt;
            QuestionnaireAnswer = qr.QuestionnaireAnswer;
            TimeSubmitted = qr.TimeSubmitted;
        }

        /// <summary>
        /// Copies the same thirteen members from the outgoing shape; TimeSubmitted is copied as
        /// given, with no change to its Kind.
        /// </summary>
        public SimpleQuestionResponse(QuestionnaireResponseToServer qr)
        {
            WholeResponseID = qr.WholeResponseID;
            CustomerID = qr.CustomerID;
            FirstName = qr.FirstName;
            LastName = qr.LastName;
            City = qr.City;
            State = qr.State;
            Zipcode = qr.Zipcode;
            DOB = qr.DOB;
            DeviceID = qr.DeviceID;
            QuestionnaireID = qr.QuestionnaireID;
            QuestionnairePrompt = qr.QuestionnairePrompt;
            QuestionnaireAnswer = qr.QuestionnaireAnswer;
            TimeSubmitted = qr.TimeSubmitted;
        }
    }
}
