/*
 * Carries one flag about Verifactu invoice issues.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Verifactu.Messages;

[TypeScriptMessage]
public class GetVerifactuIssuesResponse : AbstractMessage
{
    public GetVerifactuIssuesResponse()
    {
        // Defaults to true, so a response whose flag is never assigned reports issues.
        HasVerifactuInvoiceIssues = true;
    }

    public bool HasVerifactuInvoiceIssues { get; set; }
}
