/*
 * Bus response wrapping one product-purchase-info-proposal DTO, created as a default instance so
 * Proposal is non-null on a new reply.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductPurchaseInfoProposalResponse : AbstractMessage
{
    public GetProductPurchaseInfoProposalResponse()
    {
        this.Proposal = new ProductPurchaseInfoProposalDTO();
    }

    public ProductPurchaseInfoProposalDTO Proposal { get; set; }
}
