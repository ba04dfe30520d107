/*
 * Reply shape for tag lists. Both constructors build their inner object, so a new reply has a
 * response with an empty list instead of null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ElleZa
{
    public class TagListsReturnObject
    {
        public TagListsResponse response { get; set; }

        public TagListsReturnObject()
        {
            this.response = new TagListsResponse();
        }
    }

    public class TagListsResponse
    {
        public List<TagListFromServer> tagLists { get; set; }

        public TagListsResponse()
        {
            this.tagLists = new List<TagListFromServer>();
        }
    }
}
