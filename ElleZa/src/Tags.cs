/*
 * Reply shapes for tag codes in two forms: one lists AlertCode entries and a cached form lists
 * TagCodeFromServer entries. Each constructor creates its nested response and empty list, so a
 * fresh reply holds no nulls.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElleZa
{
    public class TagCodesReturnObject
    {
        public TagCodesResponse response { get; set; }

        /// <summary>
        /// This flag sits beside the response rather than inside it and is false unless set.
        /// </summary>
        public bool allowLastNameCheck { get; set; }

        public TagCodesReturnObject()
        {
            this.response = new TagCodesResponse();
            allowLastNameCheck = false;
        }
    }

    public class TagCodesResponse
    {
        public List<AlertCode> tagCodes { get; set; }

        public TagCodesResponse()
        {
            this.tagCodes = new List<AlertCode>();
        }
    }

    /// <summary>
    /// Same wrapper pattern as TagCodesReturnObject, but without the last-name flag.
    /// </summary>
    public class CachedTagCodesReturnObject
    {
        public CachedTagCodesResponse response { get; set; }

        public CachedTagCodesReturnObject()
        {
            this.response = new CachedTagCodesResponse();
        }
    }

    public class CachedTagCodesResponse
    {
        public List<TagCodeFromServer> tagCodes { get; set; }

        public CachedTagCodesResponse()
        {
            this.tagCodes = new List<TagCodeFromServer>();
        }
    }
}
