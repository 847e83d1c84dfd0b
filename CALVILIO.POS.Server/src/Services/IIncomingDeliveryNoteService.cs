/*
 * Adds an incoming delivery note for a sender, with a flag that disables auditing.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Common.DTOs;
    using CALVILIO.POS.Domain.Warehouse;

    public interface IIncomingDeliveryNoteService
    {
        void Add(SenderDTO sender, IncomingDeliveryNote note, bool disableAudit);
    }
}
