/*
 * Bus request listing all color groups through the generic get-all request.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class GetAllColorGroupsRequest : GetAllRequest<ColorGroupInListDTO>
    {
    }
}
