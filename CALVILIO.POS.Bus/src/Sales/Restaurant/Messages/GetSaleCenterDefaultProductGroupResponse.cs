/*
 * Reply telling whether a sale center has a default product group and, if so, which one. It starts
 * with the flag false and a blank group, so callers should check HasDefaultProductGroup before
 * using DefaultProductGroup.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetSaleCenterDefaultProductGroupResponse : AbstractMessage
    {
        public GetSaleCenterDefaultProductGroupResponse()
        {
            HasDefaultProductGroup = false;
            DefaultProductGroup = new ProductGroupForSaleDTO();
        }

        public bool HasDefaultProductGroup { get; set; }

        public ProductGroupForSaleDTO DefaultProductGroup { get; set; }
    }
}
