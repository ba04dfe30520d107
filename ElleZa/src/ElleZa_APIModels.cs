/*
 * Plain data classes for a verification service call. EVSRequestModel carries account, product and
 * subscription identifiers with a string Payload. EVSResponse carries result codes, errors,
 * warnings, transaction IDs, a call-limit flag and a list of questions.
 */
using System;
using System.Collections.Generic;

namespace ElleZa
{
    public class EVSRequestModel
    {
        public Guid AccountId { get; set; }
        public string PerformedBy { get; set; }
        public string ProductName { get; set; }
        public string ServiceCode { get; set; }
        public string SubscriptionId { get; set; }
        public string Payload { get; set; }
        public Guid ProductId { get; set; }
    }


    public class EVSResponse
    {
        public List<ResultCode> resultCodes { get; set; }
        public List<Question> questions { get; set; }
        public List<string> errors { get; set; }
        public List<string> warnings { get; set; }
        public string evsTransactionID { get; set; }
        public string transactionId { get; set; }
        public bool maxAllowedCallsExceeded { get; set; }
    }

    public class ResultCode
    {
        public string code { get; set; }
        public string message { get; set; }
        public string fieldName { get; set; }
        public string type { get; set; }
    }

    public class Question
    {
        public string text { get; set; }
        /// <summary>
        /// Each question lists its answers, and the isCorrect flag on each answer tells which ones
        /// are right.
        /// </summary>
        public List<Answer> answers { get; set; }
    }

    public class Answer
    {
        public string text { get; set; }
        public bool isCorrect { get; set; }
    }
}
