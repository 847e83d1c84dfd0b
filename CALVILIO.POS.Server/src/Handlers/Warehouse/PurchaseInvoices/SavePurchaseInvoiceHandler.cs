/*
 * Saves a purchase invoice from its editing DTO. The DTO is mapped to a PurchaseInvoice entity,
 * and the invoice service adds it on behalf of the sender. The same entity is then mapped back to
 * an editing DTO for the sender's user id and returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class SavePurchaseInvoiceHandler : AutoCommitMessageHandler<SavePurchaseInvoiceRequest>
    {
        /// <summary>
        /// There are two mappers, one per direction: this one turns the incoming DTO into an
        /// entity, and dtoMapper turns the entity back into a DTO.
        /// </summary>
        private readonly IMapper<PurchaseInvoiceForEditionDTO, PurchaseInvoice> mapper;
        private readonly IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper dtoMapper;
        private readonly IPurchaseInvoiceService service;

        public SavePurchaseInvoiceHandler(IMapper<PurchaseInvoiceForEditionDTO, PurchaseInvoice> mapper, 
            IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper dtoMapper,
            IPurchaseInvoiceService service)
        {
            this.mapper = mapper;
            this.dtoMapper = dtoMapper;
            this.service = service;
        }

        protected override AbstractMessage Process(SavePurchaseInvoiceRequest request)
        {
            var invoice = mapper.Map(request.Data);

            // The response is built from the entity after Add, so any value Add assigns on it
            // appears in the returned DTO.
            service.Add(request.Sender, invoice);

            return new SavePurchaseInvoiceResponse()
            {
                Data = dtoMapper.Map(invoice, request.Sender.UserId.Value)
            };
        }
    }
}
