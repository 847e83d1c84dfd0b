/*
 * Response message returning an array of SaleCenterInListDTO in SaleCenters, not a single item,
 * initialised to an empty array.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetSaleCenterForPosGroupResponse : AbstractMessage
{
    public GetSaleCenterForPosGroupResponse()
    {
        SaleCenters = [];
    }

    public SaleCenterInListDTO[] SaleCenters { get; set; }
}
