/*
 * Create request for an EPL label; everything comes from the generic create request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class CreateEplLabelsRequest : CreateRequest<EplLabelForEditionDTO>
    {
    }
};
