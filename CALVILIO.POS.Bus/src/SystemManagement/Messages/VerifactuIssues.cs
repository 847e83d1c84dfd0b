using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Get VerifactuChain issues: since any issue exists it's blocking
/// </summary>
[TypeScriptMessage]
public class GetVerifactuIssuesResponse : AbstractMessage
{
    /// <summary>
    /// Constructs the response
    /// </summary>
    public GetVerifactuIssuesResponse() : base()
    {
        // Defaults to true, so a response that is never filled in still reports issues and stays
        // blocking; only an explicit false clears it.
        HasVerifactuInvoiceIssues = true;
    }

    /// <summary>
    /// True if there is any issue or error, otherwise false
    /// </summary>
    [TypeScriptMessage]
    public bool HasVerifactuInvoiceIssues { get; set; }
}

/// <summary>
/// Get VerifactuChain xmls for checking
/// </summary>
[TypeScriptMessage]
public class GetVerifactuXmlRequest : AbstractMessage {
    public GetVerifactuXmlRequest() : base() {
        // Starts empty rather than null, meaning no invoices are asked for.
        InvoiceIds = [];
    }
    [TypeScriptMessage] public int[] InvoiceIds { get; set; }
}
[TypeScriptMessage]
public class GetVerifactuXmlResponse : AbstractMessage {
    public GetVerifactuXmlResponse() : base() {
        // Starts empty rather than null when no XML is returned.
        Xmls = [];
    }
    [TypeScriptMessage] public string[] Xmls { get; set; }
}
