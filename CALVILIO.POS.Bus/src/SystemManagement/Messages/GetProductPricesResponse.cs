/*
 * Response message returning ProductPriceForEditionDTO items in ProductPrices, which the
 * constructor sets to an empty array so a new instance holds no null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetProductPricesResponse : AbstractMessage
{
    public GetProductPricesResponse()
    {
        ProductPrices = [];
    }

    public ProductPriceForEditionDTO[] ProductPrices { get; set; }
}
