/*
 * Returns the matching invoice rows as an array of VerifactuInvoiceInListDTO, which is empty
 * rather than null when none are set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Verifactu.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Verifactu.Messages;

[TypeScriptMessage]
public class GetInvoicesByVerifactuChainResponse : AbstractMessage
{
    public GetInvoicesByVerifactuChainResponse()
    {
        VerifactuInvoices = [];
    }

    public VerifactuInvoiceInListDTO[] VerifactuInvoices { get; set; }
}
