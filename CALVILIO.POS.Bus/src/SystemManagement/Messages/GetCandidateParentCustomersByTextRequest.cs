/*
 * Carries the Text for a candidate parent customer lookup; Text starts as an empty string, not
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;
[TypeScriptMessage]
public class GetCandidateParentCustomersByTextRequest : AbstractMessage
{
    public GetCandidateParentCustomersByTextRequest()
    {
        Text = string.Empty;
    }

    public string Text { get; set; }
}
