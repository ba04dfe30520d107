/*
 * Result of one validation call, read from the service's JSON or built by AamvaRequest's catch
 * blocks; Errors starts as an empty list so those blocks can add to it.
 */
using System.Collections.Generic;

namespace AamvaHandler
{
    public class ValidationResponse
    {
        public bool SuccessfulRequest { get; set; }
        public string ResponseMessage { get; set; }
        public AamvaCheckResult AamvaCheckResult { get; set; }
        public List<string> Errors { get; set; } = new List<string>();
        public int ChargeCategory { get; set; }
        public CustomerInfo CustomerInfo { get; set; }
    }
}
