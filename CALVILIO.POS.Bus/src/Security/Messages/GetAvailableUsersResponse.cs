/*
 * Returns the available users as AvailableUserDTO items; the array starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetAvailableUsersResponse : AbstractMessage
{
    public GetAvailableUsersResponse()
    {
        Users = new AvailableUserDTO[0];
    }
    public AvailableUserDTO[] Users { get; set; }
}
