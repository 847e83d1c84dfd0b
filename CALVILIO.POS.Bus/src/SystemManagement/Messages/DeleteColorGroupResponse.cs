/*
 * Bus reply to deleting a color group, specializing the generic delete response.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class DeleteColorGroupResponse : DeleteResponse<ColorGroupInListDTO>
    {
    }
}
