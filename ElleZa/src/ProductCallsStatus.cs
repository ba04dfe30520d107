/*
 * Holds one product's call-limit status: its name and ID, optional account and user maximum call
 * counts, and whether calls are allowed.
 */
using System;
namespace ElleZa
{
    public class ProductCallsStatus
    {
        public string ProductName { get; set; }
        public Guid ProductId { get; set; }
        public double? AccountMaxAllowedCalls { get; set; }
        public double? UserMaxAllowedCalls { get; set; }
        public bool Allowed { get; set; }
    }
}
