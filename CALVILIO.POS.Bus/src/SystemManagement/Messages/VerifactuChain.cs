using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Gets all SIF + Workplace with filtering options
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllVerifactuChainRequest : GetAllRequest<VerifactuChainDTO> { }

/// <summary>
/// Gets all SIF + Workplace with filtering options response
/// </summary>
[TypeScriptMessage]
public class GetAllVerifactuChainResponse : AbstractMessage
{
    /// <summary>
    /// Constructs the response
    /// </summary>
    public GetAllVerifactuChainResponse() : base()
    {
        // Starts empty rather than null, so callers can loop over the result without a null check
        // when nothing matches.
        All = [];
        // Defaults to PRE; a response the handler never fills in therefore reports PRE, not the
        // live environment.
        Environment = VerifactuEnvironment.PRE;
    }

    /// <summary>
    /// All SIF + Workplace with filtering options
    /// </summary>
    [TypeScriptMessage]
    public VerifactuChainDTO[] All { get; set; }

    /// <summary>
    /// Current verifactu environment
    /// </summary>
    [TypeScriptMessage]
    public VerifactuEnvironment Environment { get; set; }
}

/// <summary>
/// Get invoices with related issues or errors of a specific VerifactuChain
/// </summary>
[TypeScriptMessage]
public class GetInvoicesByVerifactuChainRequest : AbstractMessage
{
    /// <summary>
    /// Get invoices from month
    /// </summary>
    public GetInvoicesByVerifactuChainRequest() : base()
    {
        // MinValue and MaxValue leave both ends of the business-day range open, so a request with
        // no dates set covers every day. Replace both to narrow it.
        FromBusinessDay = DateTime.MinValue;
        ToBusinessDay = DateTime.MaxValue;
        // An empty chain rather than null; its Workplace and SifSettings are also created empty by
        // the VerifactuChainDTO default constructor.
        VerifactuChain = new VerifactuChainDTO();
    }

    /// <summary>
    /// To Business Day filter
    /// </summary>
    [TypeScriptMessage]
    public DateTime ToBusinessDay { get; set; }

    /// <summary>
    /// From business day filter
    /// </summary>
    [TypeScriptMessage]
    public DateTime FromBusinessDay { get; set; }

    /// <summary>
    /// Get invoices for this VerifactuChain
    /// </summary>
    [TypeScriptMessage] 
    public VerifactuChainDTO VerifactuChain { get; set; }
}

/// <summary>
/// Get invoices with related issues or errors of a specific Workplace and SifSetting id
/// </summary>
[TypeScriptMessage]
public class GetInvoicesByVerifactuChainResponse : AbstractMessage
{
    /// <summary>
    /// default constructor
    /// </summary>
    public GetInvoicesByVerifactuChainResponse() : base()
    {
        // Empty array, not null, when the chain has no invoices to return.
        VerifactuInvoices = [];
    }

    /// <summary>
    /// Fetch invoices response
    /// </summary>
    [TypeScriptMessage]
    public VerifactuInvoiceInListDTO[] VerifactuInvoices {  get; set; }
}

/// <summary>
/// Get VerifactuChain issues: since and issue exists it's blocking
/// </summary>
[TypeScriptMessage]
public class GetVerifactuIssuesRequest : AbstractMessage { }
