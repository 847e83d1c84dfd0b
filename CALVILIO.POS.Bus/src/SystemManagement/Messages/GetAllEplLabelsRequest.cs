/*
 * Request for the list of all EPL labels, with no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class GetAllEplLabelsRequest : GetAllRequest<EplLabelInListDTO>
    {
    }
};
