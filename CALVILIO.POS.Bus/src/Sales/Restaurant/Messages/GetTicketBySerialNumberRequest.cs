/*
 * Request for a ticket identified by its series name and ticket number, along with an invoice
 * profile.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetTicketBySerialNumberRequest : AbstractMessage
    {
        public GetTicketBySerialNumberRequest()
        {
            SerieName = string.Empty;
            TicketNumber = 0;
            // Defaults to the NonMigrated profile. Protobuf-net sends the enum as its integer
            // value, so renumbering InvoiceProfile members changes its meaning on the wire.
            InvoiceProfile = InvoiceProfile.NonMigrated;
        }

        [ProtoMember(1)]
        public string SerieName { get; set; }

        [ProtoMember(2)]
        public int TicketNumber { get; set; }

        [ProtoMember(3)]
        public InvoiceProfile InvoiceProfile { get; set; }
    }
};
