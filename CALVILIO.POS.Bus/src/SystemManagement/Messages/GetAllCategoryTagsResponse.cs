/*
 * Response message returning category tags as plain strings in Tags, which the constructor sets to
 * an empty array so it is not null on a new instance.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllCategoryTagsResponse : AbstractMessage
{
    public GetAllCategoryTagsResponse()
    {
        Tags = [];
    }

    public string[] Tags { get; set; }
}
