/*
 * Turns a sales order into one list row: it loads the order's series and customer, then finds the
 * invoice, cancellation and delivery note attached to the order's ticket, and fills the row from
 * the order, the customer and those documents. Which of the three documents exist decides the
 * row's status and its completion columns, so the lookups must all finish before the DTO is built.
 */
using System;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Builds the list row for a sales order, with customer details and the document that completed
    /// it.
    /// </summary>
    public class SalesOrderToSalesOrderInListDTOMapper : IMapper<SalesOrder, SalesOrderInListDTO>
    {
        /// <summary>
        /// Only the training flag of the series found here reaches the row.
        /// </summary>
        private readonly ISerieRepository serieRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly IInvoiceRepository invoiceRepository;
        private readonly ICancellationRepository cancellationRepository;
        /// <summary>
        /// A delivery note counts towards completion just as an invoice does.
        /// </summary>
        private readonly IDeliveryNoteRepository deliveryNoteRepository;

        public SalesOrderToSalesOrderInListDTOMapper(ISerieRepository serieRepository, ICustomerRepository customerRepository, IInvoiceRepository invoiceRepository, ICancellationRepository cancellationRepository, IDeliveryNoteRepository deliveryNoteRepository)
        {
            this.serieRepository = serieRepository;
            this.customerRepository = customerRepository;
            this.invoiceRepository = invoiceRepository;
            this.cancellationRepository = cancellationRepository;
            this.deliveryNoteRepository = deliveryNoteRepository;
        }

        /// <summary>
        /// Runs four repository lookups per order (series, customer, invoice, cancellation) plus a
        /// delivery note lookup, so listing many orders costs several queries per row.
        /// </summary>
        public SalesOrderInListDTO Map(SalesOrder source)
        {
            // The series is looked up by the order's series name, and its IsForTraining value
            // becomes the row's IsForTraining.
            var serie = serieRepository.FindByName(source.SerialNumber.SerieName);
            // The customer is reloaded by id instead of being read from the order, and every
            // Customer column, including the address parts, comes from this loaded instance.
            var customer = customerRepository.FindById(source.Customer.Id);
            // An invoice issued for the ticket; null when there is none.
            var credit = invoiceRepository.FindByTicketId(source.Ticket.Id);
            // Like the invoice, the cancellation is found through the order's ticket, not through
            // the order itself.
            var cancellation = cancellationRepository.FindByTicketId(source.Ticket.Id);
            
            // Each payment method is named once, even when several payments used it: two cash
            // payments and one card payment give "Cash,Card".
            var paymentMethodNames = source.Payments
                .Select(x => x.Method)
                .Distinct()
                .Select(x => x.Name)
                .ToArray();
            // This is the last lookup by ticket id; together with the invoice it decides whether
            // the order counts as Completed.
            var deliveryNote = deliveryNoteRepository.FindByTicketId(source.Ticket.Id);

            // Status checks invoice or delivery note first (Completed), then cancellation
            // (Cancelled), else Pending. The completion POS, user, date and POS id take the first
            // document found in the order invoice, cancellation, delivery note. For example, a
            // ticket with only a cancellation gives Cancelled with the cancellation's POS, user
            // and date. A ticket with none of the three gives Pending, empty completion names,
            // CompletionPosId 0 and a null CompletionDate. Without an invoice, the invoice columns
            // become an empty series and 0 for number and id. DeliveryPerson falls back to an
            // empty string when the Maybe built from it holds no value.
            var result = new SalesOrderInListDTO
                             {
                                 BusinessDay = source.BusinessDay,
                                 CreationDate = source.Date,
                                 CustomerCif = customer.Cif,
                                 CustomerFiscalName = customer.FiscalName,
                                 CustomerBusinessName = customer.BusinessName,
                                 CustomerId = customer.Id,
                                 CustomerStreet = customer.Address.Street,
                                 CustomerCity = customer.Address.City,
                                 CustomerZipCode = customer.Address.ZipCode,
                                 CustomerRegion = customer.Address.Region,
                                 CustomerAccountCode = customer.AccountCode,
                                 CustomerCountryCode = customer.CountryCode,
                                 Id = source.Id,
                                 IsForTraining = serie.IsForTraining,
                                 Workplace = source.Pos.Workplace.Name,
                                 InvoiceSerie = credit == null ? "" :credit.SerialNumber.SerieName,
                                 InvoiceNumber = credit == null? 0 : credit.SerialNumber.Number,
                                 InvoiceId = credit == null ? 0 : credit.Id,
                                 CustomerPhone = customer.Telephone,
                                 CustomerEmail = customer.Email,
                                 SaleLocation = source.Ticket.Location.FullDescription,
                                 SalesOrderSerie = source.SerialNumber.SerieName,
                                 SalesOrderNumber = source.SerialNumber.Number,
                                 PaymentMethod = string.Join(",", paymentMethodNames),
                                 CreationPos = source.Pos.Name,
                                 CreationUser = source.User.Name,
                                 Status = credit != null || deliveryNote != null
                                              ? SalesOrderStatus.Completed
                                              : cancellation != null
                                                    ? SalesOrderStatus.Cancelled
                                                    : SalesOrderStatus.Pending,
                                 CompletionPos = credit != null ? credit.Pos.Name : cancellation != null ? cancellation.Pos.Name : deliveryNote != null ? deliveryNote.Pos.Name : "",
                                 CompletionUser = credit != null ? credit.User.Name : cancellation != null ? cancellation.User.Name : deliveryNote != null? deliveryNote.User.Name : "",
                                 CompletionDate =
                                     credit != null ? (DateTime?) credit.CreationDate :
                                      cancellation != null ? (DateTime?)cancellation.CreationDate :
                                      deliveryNote != null ? (DateTime?)deliveryNote.CreationDate : null,
                                 CustomerContact = customer.ContactPerson,
                                 TicketId = source.Ticket.Id,
                                 Notes = source.Notes,
                                 DeliveryDate = source.DeliveryDate,
                                 CompletionPosId = credit != null ? credit.Pos.Id : cancellation != null ? cancellation.Pos.Id : deliveryNote != null ? deliveryNote.Pos.Id : 0,
                                 CreationPosId = source.Pos.Id,
                                 PaidAmount = source.PrepaidAmount,
                                 SaleCenter = source.Location.SaleCenterName,
                                 TotalAmount = source.Amount.Net,
                                 Type = source.Type,
                                 DeliveryPerson = source.DeliveryPerson.ToMaybe().Convert(x => x.Name).GetValueOr(string.Empty),
                                 DeliveryStatus = source.DeliveryStatus,
                                 TableCompanions = source.TableCompanions,
                                 CustomerDocumentNumber = source.CustomerDocumentNumber
                             };

            return result;
        }
    }
}
