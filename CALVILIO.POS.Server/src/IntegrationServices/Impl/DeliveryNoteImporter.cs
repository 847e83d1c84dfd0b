/*
 * Imports delivery notes through the shared DocumentImporter logic, which receives every
 * repository and service passed to the constructor. Each model is saved, and the session's
 * documents are flushed and evicted at once. After the batch, each series used by the imported
 * notes has its LastNumber raised to the highest imported number. SortExpression keys the items by
 * ticket date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class DeliveryNoteImporter<TDocument> : DocumentImporter<TDocument, DeliveryNoteModel>
    {
        public DeliveryNoteImporter(ILog logger, IDocumentValidator<TDocument> validator, 
            IModelReader<TDocument> reader, ICustomerRepository customerRepository, ITicketFactory ticketFactory, 
            ISaleFormatRepository saleFormatRepository, IWarehouseRepository warehouseRepository, 
            IObjectPersister<ServerSettings> settingsStore, IDiscardTicketNotifications discardedTickets, 
            ILotRepository lotRepository, IProductRepository productRepository, 
            ISalesOrderService salesOrderService, IMapper<Address, CALVILIO.POS.Bus.Sales.Tickets.DTOs.AddressDTO> addressMapper, 
            IMessageFactory messageFactory, ICreateDocumentParamsFactory paramsFactory, 
            IInvoiceService invoiceService, IDeliveryNoteService deliveryNoteService, 
            IPurchaseOrderService purchaseOrderService, IIncomingDeliveryNoteService incomingDeliveryNoteService, 
            IPurchaseInvoiceService purchaseInvoiceService, ICountryNameConverter countryNameConverter, 
            ISupplierRepository supplierRepository) : base(logger, validator, reader, customerRepository, ticketFactory,
			saleFormatRepository, warehouseRepository, settingsStore, discardedTickets, lotRepository, productRepository, 
            salesOrderService, addressMapper, messageFactory, paramsFactory, invoiceService, deliveryNoteService, 
            purchaseOrderService, incomingDeliveryNoteService, purchaseInvoiceService, countryNameConverter, 
            supplierRepository)
        {
        }
        
		protected override string ElementName
		{
			get { return "DeliveryNotes"; }
		}

        protected override void SaveItem(DeliveryNoteModel model, GlobalData global)
        {
            SaveDeliveryNote (model, global);
            // Flushing and evicting after each note writes and detaches its documents before the
            // next note is saved.
            FlushAndEvictAllDocuments();
        }

        protected override ImportResult AfterSaveItems(IEnumerable<DeliveryNoteModel> items, GlobalData global)
        {
            items.GroupBy (x => x.Serie).Each (group =>
            {
                // Single throws if the series name is missing from global.Series or matches more
                // than one series.
                var serie = global.Series.Single(x => x.Name == group.Key);
                var max = group.Max(i => i.Number);
                // LastNumber only grows: with LastNumber 40 and imported numbers 38 and 45 it
                // becomes 45, and if the highest number were 30 it would stay 40.
                serie.LastNumber = max > serie.LastNumber ? max : serie.LastNumber;
                UnitOfWork.CurrentSession.SaveOrUpdate(serie);
                // Each series is saved and flushed separately, inside the loop over groups.
                UnitOfWork.CurrentSession.Flush();
            });

            return ImportResult.Valid();
        }

        protected override Func<DeliveryNoteModel, object> SortExpression
        {
            get { return x => x.Ticket.Date; }
        }

		protected override string FormatErrorMessage(DeliveryNoteModel item)
		{
			return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_DELIVERY_NOTE, item.Serie, item.Number);			
		}
    }
}
