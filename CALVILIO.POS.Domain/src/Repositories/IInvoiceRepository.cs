/*
 * Declares storage for invoices. It adds invoices and finds them by serie and number, by id or
 * ids, by ticket, by business day, by the invoice they refund, and by TicketBAIData or
 * VerifactuData ids. It also finds the last invoice for a set of SIF settings.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IInvoiceRepository
    {
        void Add(Invoice invoice);
        Invoice FindBySerialNumber(String serie, Int32 number);
        Invoice FindById(Int32 id);
        IEnumerable<Invoice> FindByIds(Int32[] invoiceIds);
        Invoice FindByTicketId(Int32 ticketId);
        /// <summary>
        /// Only businessDay is required: workplaceIds defaults to null and includeProcessed to
        /// false, the same defaults as the delivery note query.
        /// </summary>
        IEnumerable<Invoice> FindByBusinessDay(DateTime businessDay, 
                                               Int32[] workplaceIds = null, 
                                               Boolean includeProcessed = false);

        /// <summary>
        /// Takes the id of the owner invoice and returns the refund invoices linked to it.
        /// </summary>
        IEnumerable<Invoice> FindRefundsOf(Int32 ownerInvoiceId);
        Invoice FindByTicketBAIData(Int32 ticketBAIDataId);
        IEnumerable<Invoice> FindByVerifactuData(Int32[] verifactuDataIds);
        /// <summary>
        /// workplaceId is nullable, so the lookup can run without a workplace. The result is a
        /// Maybe because there may be no matching invoice.
        /// </summary>
        Maybe<Invoice> FindLastBySifSettings(Int32 sifSettingsId, Int32? workplaceId);
    }
}
