/*
 * Turns a delivery note into a flat list row. It combines the note's own fields with three lookups
 * made on every call: the serie by its name, the customer by id, and any invoice by the note's
 * ticket id. The three repositories are injected once, and the mapper holds no other state, so
 * each row is built only from the note and what those lookups return.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DeliveryNoteToDeliveryNoteInListDTOMapper : IMapper<DeliveryNote, DeliveryNoteInListDTO>
    {
        /// <summary>
        /// Looked up by the serie name in the note's serial number; the serie supplies only the
        /// training flag for the row.
        /// </summary>
        private readonly ISerieRepository     serieRepository;
        /// <summary>
        /// Supplies every customer field in the row; the note's own Customer object contributes
        /// only the Id used for the lookup.
        /// </summary>
        private readonly ICustomerRepository  customerRepository;
        /// <summary>
        /// Searched by ticket id rather than by delivery note id, so the invoice link depends on
        /// the note and the invoice sharing the same ticket.
        /// </summary>
        private readonly IInvoiceRepository   invoiceRepository;

        public DeliveryNoteToDeliveryNoteInListDTOMapper(ISerieRepository serieRepository, 
                                                         ICustomerRepository customerRepository, 
                                                         IInvoiceRepository invoiceRepository)
        {
            this.serieRepository    = serieRepository;
            this.customerRepository = customerRepository;
            this.invoiceRepository  = invoiceRepository;
        }

        /// <summary>
        /// Builds the list row for a delivery note from the note plus its serie, customer and any
        /// invoice made from the same ticket.
        /// </summary>
        public DeliveryNoteInListDTO Map(DeliveryNote source)
        {
            // The serie and customer are looked up afresh and used without null checks, so a note
            // whose serie or customer no longer exists makes this mapping throw.
            var serie    = serieRepository.FindByName(source.SerialNumber.SerieName);
            // The row's customer name, address, tax id, contact and discount data come from the
            // record returned here, not from the note's own Customer object.
            var customer = customerRepository.FindById(source.Customer.Id);
            // A delivery note may not have been invoiced yet; every invoice field then falls back
            // to 0, null or an empty string.
            var invoice  = invoiceRepository.FindByTicketId(source.TicketId);
            
            // PrepaidAmount is Net minus PendingAmount, so a net of 100 with 30 pending gives 70
            // prepaid and 30 pending, and it equals the net when nothing is pending. The location,
            // companions and ticket type come through the note's Ticket and Pos, so the note must
            // have both set.
            return new DeliveryNoteInListDTO
                   {
                       BusinessDay        = source.BusinessDay,
                       CreationDate       = source.CreationDate,
                       CustomerCif        = customer.Cif,
                       CustomerFiscalName = customer.FiscalName,
                       CustomerId         = customer.Id,
                       GrossAmount        = source.Amount.Gross,
                       Id                 = source.Id,
                       IsForTraining      = serie.IsForTraining,
                       NetAmount          = source.Amount.Net,
                       Number             = source.SerialNumber.Number,
                       Workplace          = source.Pos.Workplace.Name,
                       Serie              = source.SerialNumber.SerieName,
                       TaxAmount          = source.Amount.Tax,
                       SurchageAmount     = source.Amount.Surcharge,
                       Pos                = source.Pos.Name,
                       PosId              = source.Pos.Id,
                       User               = source.User.Name,
                       InvoiceId          = invoice?.Id ?? 0,
                       InvoiceDate        = invoice?.CreationDate,
                       InvoiceSerie       = invoice?.SerialNumber.SerieName ?? "",
                       InvoiceNumber      = invoice?.SerialNumber.Number ?? 0,
                       FrozenDate         = source.FrozenDate,
                       CustomerBusinessName = customer.BusinessName,
                       CustomerStreet       = customer.Address.Street,
                       CustomerCity         = customer.Address.City,
                       CustomerZipCode      = customer.Address.ZipCode,
                       CustomerRegion       = customer.Address.Region,
                       CustomerDiscountRate = customer.DiscountRate,
                       CustomerPhone        = customer.Telephone,
                       CustomerEmail        = customer.Email,
                       ApplySurcharge       = source.ApplySurcharge,
                       PrepaidAmount = source.Amount.Net - source.PendingAmount,
                       PendingAmount = source.PendingAmount,
                       TicketType         = source.TicketType,
                       SaleLocation       = source.Ticket.Location.FullDescription,
                       CustomerCountryCode = customer.CountryCode,
                       TableCompanions = source.Ticket.TableCompanions,
                       TicketId           = source.TicketId,
                       CustomerDocumentNumber = source.CustomerDocumentNumber
                   };
        }
    }
}
