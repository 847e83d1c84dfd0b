/*
 * Request message carrying a whole ProductForEditionDTO plus a SaleFormatIndex integer defaulting
 * to 0; the full product travels with the index rather than a single sale format.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ValidateSaleFormatRequest : PosMessages.AbstractMessage
    {
        public ValidateSaleFormatRequest()
        {
            // default values
            Product = new PosDTO.ProductForEditionDTO();
            SaleFormatIndex = 0;
        }

        public PosDTO.ProductForEditionDTO Product { get; set; }
        public int SaleFormatIndex { get; set; }
    }
}
