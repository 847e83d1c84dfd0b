/*
 * Request message naming a ProductId and an array of SizeDTO entries; the constructor sets
 * ProductId to 0 and Sizes to an empty array rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteSizesFromProductRequest : AbstractMessage
    {
        public CanDeleteSizesFromProductRequest()
        {
            ProductId = 0;
            Sizes = System.Array.Empty<CALVILIO.POS.Bus.SystemManagement.DTOs.SizeDTO>();
        }

        public int ProductId { get; set; }
        public SizeDTO[] Sizes { get; set; }
    }
}
