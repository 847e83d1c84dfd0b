/*
 * Selects invoices by chain, given as a SIF settings id and a workplace id, within a business-day
 * range.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Verifactu.Messages;

[TypeScriptMessage]
public class GetInvoicesByVerifactuChainRequest : AbstractMessage
{
    public GetInvoicesByVerifactuChainRequest()
    {
        // The range runs from MinValue to MaxValue by default, so a request that never sets it
        // covers every representable day.
        FromBusinessDay = DateTime.MinValue;
        ToBusinessDay = DateTime.MaxValue;
        SifSettingsId = 0;
        WorkplaceId = 0;
    }

    public DateTime ToBusinessDay { get; set; }
    public DateTime FromBusinessDay { get; set; }
    public int SifSettingsId { get; set; }
    public int WorkplaceId { get; set; }
}
