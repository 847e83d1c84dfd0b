/*
 * Response message returning ProductInListDTO items in Products, which the constructor sets to an
 * empty array rather than null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetProductsByIdResponse : AbstractMessage
{
    public GetProductsByIdResponse()
    {
        Products = [];
    }
    
    public ProductInListDTO[] Products { get; set; }
}
