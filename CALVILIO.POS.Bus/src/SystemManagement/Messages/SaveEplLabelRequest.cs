/*
 * Request to save an edited EPL label, sent in the overridden Data with wire tag 1; it holds an
 * empty label by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class SaveEplLabelRequest : SaveRequest<EplLabelForEditionDTO>
    {
        public SaveEplLabelRequest()
        {
            Data = new EplLabelForEditionDTO();
        }

        [ProtoMember(1)]
        public override EplLabelForEditionDTO Data { get; set; }
    }
};
