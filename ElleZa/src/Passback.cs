/*
 * Wraps a tag reply whose only content is a customer ID, which defaults to an empty string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace ElleZa
{
    public class TagReturnObject
    {
        public TagResponse response { get; set; }
    }

    public class TagResponse
    {
        public string CustomerID = "";
    }
}
