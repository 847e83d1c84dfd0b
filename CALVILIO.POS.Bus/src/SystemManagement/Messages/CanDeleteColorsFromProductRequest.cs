/*
 * Request message naming a ProductId and the ColorDTO entries to check; the constructor sets
 * ProductId to 0 and Colors to an empty array, so Colors starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteColorsFromProductRequest : AbstractMessage
    {
        public CanDeleteColorsFromProductRequest()
        {
            ProductId = 0;
            Colors = System.Array.Empty<CALVILIO.POS.Bus.SystemManagement.DTOs.ColorDTO>();
        }

        public int ProductId { get; set; }
        public ColorDTO[] Colors { get; set; }
    }
}
