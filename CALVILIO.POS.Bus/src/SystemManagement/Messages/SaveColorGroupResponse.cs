/*
 * Bus reply to saving a color group, specializing the generic save response.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class SaveColorGroupResponse : SaveResponse<ColorGroupForEditionDTO>
    {
    }
}
