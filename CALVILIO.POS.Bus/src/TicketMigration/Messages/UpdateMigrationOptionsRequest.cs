/*
 * Sends migration options for an update. Options starts as a default instance, so an unset request
 * carries the zero and MinValue defaults.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketMigration.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    [ProtoContract]
    public class UpdateMigrationOptionsRequest : AbstractMessage
    {
        public UpdateMigrationOptionsRequest()
        {
            Options = new MigrationOptionsDTO();
        }

        [ProtoMember(1)]
        public MigrationOptionsDTO Options { get; set; }
    }
}
