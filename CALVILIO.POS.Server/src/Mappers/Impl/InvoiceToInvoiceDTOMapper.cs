using System;
using System.Linq;

using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Represents an invoice mapper to convert Invoice domain objects to the Data Transfer Object InvoiceDTO.
    /// </summary>
    public class InvoiceToInvoiceDTOMapper : IMapper<Invoice, InvoiceDTO>
    {
        /// <summary>
        /// Serial number mapper.
        /// </summary>
        private readonly IMapper<SerialNumber, SerialNumberDTO>     serialMapper;

        /// <summary>
        /// Represents a customer mapper to convert Customer domain objects to the Data Transfer Object CustomerDTO.
        /// </summary>
        private readonly IMapper<BuyerCustomer, BuyerCustomerDTO>   customerMapper;

        #region constructor

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="serialMapper">Serial number mapper.</param>
        /// <param name="customerMapper">Represents a customer mapper to convert Customer domain objects to the Data Transfer Object CustomerDTO.</param>
        public InvoiceToInvoiceDTOMapper(IMapper<SerialNumber, SerialNumberDTO> serialMapper,
                                         IMapper<BuyerCustomer, BuyerCustomerDTO> customerMapper)
        {
            // Both mappers are stored without null checks, so each Map call depends on them being
            // supplied.
            this.serialMapper = serialMapper;
            this.customerMapper = customerMapper;
        }

        #endregion

        /// <summary>
        /// Converts an Invoice domain object to its corresponding Data Transfer Object.
        /// </summary>
        /// <param name="source">The domain object.</param>
        /// <returns>The corresponding Data Transfer Object.</returns>
        public InvoiceDTO Map(Invoice source)
        {
            InvoiceDTO result = new InvoiceDTO
            {
                Id = source.Id,
                Type = source.Type,
                SerialNumber = serialMapper.Map(source.SerialNumber),
            };

            // An invoice without a customer gets an empty customer object rather than null, so
            // clients can read Customer without a null check.
            result.Customer = source.Customer != null
                              ? customerMapper.Map(source.Customer)
                              : new BuyerCustomerDTO();
            result.NetAmount = source.Amount.Net;
            result.BusinessDay = source.BusinessDay;
            result.ContentType = source.ContentType;
            // The refund flag is derived from the invoice type, so it can never disagree with
            // Type.
            result.IsRefund = source.Type.IsRefund();
            result.ClosingAmountToPay = source.ClosingAmountToPay;
            // Pos is read without a null check, so every invoice mapped here must have a point of
            // sale.
            result.PosId = source.Pos.Id;
            result.PosName = source.Pos.Name;
            result.HasTicketBAIData = source.HasTicketBAIData;
            result.HasVerifactuData = source.HasVerifactuData;
            // Items is counted here, and read again below when the invoice holds a ticket.
            result.ItemsCount = source.Items.Count();
            // Single throws unless a ticket invoice holds exactly one item, so this enforces one
            // ticket per ticket invoice. Other content types report null rather than zero diners.
            result.TableCompanions = source.ContentType == InvoiceContentType.SingleTicket
                                        ? source.Items.Single().As<Ticket>().TableCompanions
                                        : (int?)null;

            return result;
        }
    }
}
