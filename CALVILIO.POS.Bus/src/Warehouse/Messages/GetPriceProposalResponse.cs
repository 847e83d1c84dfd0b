/*
 * Bus response listing price-proposal DTOs under Info, an array the constructor starts empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetPriceProposalResponse : AbstractMessage
{
    public GetPriceProposalResponse()
    {
        this.Info = [];
    }

    public Bus.Warehouse.DTOs.PriceProposalDTO[] Info { get; set; }
}
