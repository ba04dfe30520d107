/*
 * Holds two strings received together: an avKey value and an email address.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace ElleZa
{
    public class SendEmailForFeaturesReceiveObject
    {
        public String avKey { get; set; }
        public String email { get; set; }
    }
}
