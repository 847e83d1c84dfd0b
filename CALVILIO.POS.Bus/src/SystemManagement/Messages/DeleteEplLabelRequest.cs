/*
 * Delete request for the EPL label with the given Id, which this type overrides to give wire tag
 * 1.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class DeleteEplLabelRequest : DeleteRequest<EplLabelInListDTO>
    {
        public DeleteEplLabelRequest()
        {
            Id = 0;
        }

        [ProtoMember(1)]
        public override int Id { get; set; }
    }
};
