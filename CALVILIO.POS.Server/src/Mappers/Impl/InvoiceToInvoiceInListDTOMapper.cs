/*
 * Flattens an invoice into one list row. It looks up the invoice's series by the series name on
 * its serial number to read the training flag, and joins the distinct payment method names. It
 * copies customer, address, amount, service charge, point-of-sale, workplace and user fields.
 * Customer fields fall back to empty strings or 0 when the invoice has no customer, and ticket
 * fields are filled only when the invoice content is a single ticket.
 */
using System;
using System.Linq;

using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Represents an invoice mapper to convert Invoice domain objects to the Data Transfer Object InvoiceInListDTO.
    /// </summary>
    public class InvoiceToInvoiceInListDTOMapper : IMapper<Invoice, InvoiceInListDTO>
    {
        /// <summary>
        /// Represents the repository for accessing serie domain objects.
        /// </summary>
        private readonly ISerieRepository serieRepository;

        /// <summary>
        /// Represents the repository for accessing ticket domain objects.
        /// </summary>
        private readonly ITicketRepository ticketRepository;

        #region constructor

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="serieRepository">Represents the domain repository for accessing serie domin objects.</param>
        /// <param name="ticketRepository">Represents the domain repository for accessing ticket domain objects.</param>
        public InvoiceToInvoiceInListDTOMapper(ISerieRepository serieRepository, 
                                               ITicketRepository ticketRepository)
        {
            // Both repositories are held for the mapper's lifetime; the series repository is
            // queried on every Map call.
            this.serieRepository = serieRepository;
            this.ticketRepository = ticketRepository;
        }

        #endregion

        /// <summary>
        /// Converts an Invoice domain object to its corresponding Data Transfer Object.
        /// </summary>
        /// <param name="source">The domain object.</param>
        /// <returns>The corresponding Data Transfer Object.</returns>
        public InvoiceInListDTO Map(Invoice source)
        {
            // The series is found by name only to read its IsForTraining flag, so each mapped
            // invoice costs one repository lookup.
            Serie serie = serieRepository.FindByName(source.SerialNumber.SerieName);

            
            // Distinct runs on the method objects before their names are taken, so repeated
            // payments by one method list it once and keep first-seen order. For example, cash,
            // card, cash gives "cash,card", joined with a bare comma and no space.
            string[] paymentMethodNames = source.Payments.Select(x=>x.Method)
                                                         .Distinct()
                                                         .Select(x=>x.Name)
                                                         .ToArray();
            // With a null customer, text fields become "" and CustomerId becomes 0. CountryCode
            // also becomes "" when a customer exists but its code is null. For single-ticket
            // content, Single() throws unless there is exactly one item. TicketId comes from that
            // item, while location and companions come from it read as a Ticket. Other content
            // types get null or "".
            return new InvoiceInListDTO
            {
                BusinessDay = source.BusinessDay,
                CreationDate = source.CreationDate,
                CustomerCif = (source.Customer != null) ? source.Customer.Cif : "",
                CustomerFiscalName = (source.Customer != null) ? source.Customer.FiscalName : "",
                CustomerId = (source.Customer != null) ? source.Customer.Id : 0,
                CustomerStreet = (source.Customer != null) ? source.Customer.Address.Street : "",
                CustomerCity = (source.Customer != null) ? source.Customer.Address.City : "",
                CustomerZipCode = (source.Customer != null) ? source.Customer.Address.ZipCode : "",
                CustomerRegion = (source.Customer != null) ? source.Customer.Address.Region : "",
                CustomerBusinessName = (source.Customer != null) ? source.Customer.BusinessName : "",
                CustomerCountryCode = source.Customer?.CountryCode ?? "",
                GrossAmount = source.Amount.Gross,
                Id = source.Id,
                IsForTraining = serie.IsForTraining,
                NetAmount = source.Amount.Net,
                Number = source.SerialNumber.Number,
                TicketId = source.ContentType == InvoiceContentType.SingleTicket
                                    ? source.Items.Single().TicketId
                                    : (int?)null,
                Workplace = source.Pos.Workplace.Name,
                Serie = source.SerialNumber.SerieName,
                Type = source.Type,
                TaxAmount = source.Amount.Tax,
                SurchageAmount = source.Amount.Surcharge,
                Pos = source.Pos.Name,
                PosId = source.Pos.Id,
                User = source.User.Name,
                SaleLocation = source.ContentType == InvoiceContentType.SingleTicket
                                    ? source.Items.Single().As<Ticket>().Location.FullDescription
                                    : "",
                PaymentMethods = String.Join(",", paymentMethodNames),
                TableCompanions = source.ContentType == InvoiceContentType.SingleTicket
                                    ? source.Items.Single().As<Ticket>().TableCompanions
                                    : (int?)null,
                ServiceChargeGrossAmount = source.Amount.ServiceCharge.Gross,
                ServiceChargeNetAmount = source.Amount.ServiceCharge.Net,
                ServiceChargeTaxAmount = source.Amount.ServiceCharge.Tax,
                ServiceChargeSurchargeAmount = source.Amount.ServiceCharge.Surcharge,
                HasTicketBAIData = source.HasTicketBAIData,
                HasVerifactuData = source.HasVerifactuData
            };
        }
    }
}
