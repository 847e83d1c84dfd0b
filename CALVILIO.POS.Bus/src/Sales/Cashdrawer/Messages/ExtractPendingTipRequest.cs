/*
 * Carries one decimal tip amount to extract, in the same shape as the add request, and starts at
 * zero.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

[TypeScriptMessage]
public class ExtractPendingTipRequest : AbstractMessage
{
    public decimal TipToExtract { get; set; }

    public ExtractPendingTipRequest()
    {
        TipToExtract = 0;
    }
}
