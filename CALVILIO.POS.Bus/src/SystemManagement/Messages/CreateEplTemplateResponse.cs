/*
 * Create response carrying the EPL label ready for editing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class CreateEplTemplateResponse : CreateResponse<EplLabelForEditionDTO>
    {
        public CreateEplTemplateResponse()
        {
            Data = new EplLabelForEditionDTO();
        }

        /// <summary>
        /// Overrides the inherited Data so this type can give it wire tag 1. It starts as an empty
        /// label rather than null.
        /// </summary>
        [ProtoMember(1)]
        public override EplLabelForEditionDTO Data { get; set; }
    }
};
