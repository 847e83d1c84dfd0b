/*
 * Delete response for an EPL label, adding nothing to the generic delete response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class DeleteEplLabelResponse : DeleteResponse<EplLabelInListDTO>
    {
    }
};
