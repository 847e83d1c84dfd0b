/*
 * Imports incoming delivery notes from the "IncomingDeliveryNotes" element, processing them in
 * date order. Each note is saved through the inherited SaveIncomingDeliveryNote, and
 * FlushAndEvictAllDocuments is called right after it, before the next note. After every note and
 * the final flush have succeeded, the notes are grouped by series. Each matching cached series
 * then has its LastNumber raised to the highest imported number and is flushed.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.ApplicationCore.Services;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Infrastructure.Configuration;
    using CALVILIO.POS.Infrastructure.DB.Hub;
    using CALVILIO.POS.Infrastructure.System;
    using CALVILIO.POS.Server.Extensions;
    using CALVILIO.POS.Server.Mappers;
    using CALVILIO.POS.Server.Services;
    using CALVILIO.Stack.Persistence;
    using log4net;
    using System;
    using System.Linq;

    public class IncomingDeliveryNoteImporter<TDocument> : DocumentImporter<TDocument, IncomingDeliveryNoteModel>
    {
        public IncomingDeliveryNoteImporter(
            ILog logger,
            IDocumentValidator<TDocument> validator,
            IModelReader<TDocument> reader,
            ICustomerRepository customerRepository,
            ITicketFactory ticketFactory,
            ISaleFormatRepository saleFormatRepository,
            IWarehouseRepository warehouseRepository,
            IObjectPersister<ServerSettings> settingsStore,
            IDiscardTicketNotifications discardedTickets,
            ILotRepository lotRepository,
            IProductRepository productRepository,
            ISalesOrderService salesOrderService,
            IMapper<Address, AddressDTO> addressMapper,
            IMessageFactory messageFactory,
            ICreateDocumentParamsFactory paramsFactory,
            IInvoiceService invoiceService,
            IDeliveryNoteService deliveryNoteService,
            IPurchaseOrderService purchaseOrderService,
            IIncomingDeliveryNoteService incomingDeliveryNoteService,
            IPurchaseInvoiceService purchaseInvoiceService,
            ICountryNameConverter countryNameConverter,
            ISupplierRepository supplierRepository)
            : base(logger, validator, reader, customerRepository, ticketFactory, saleFormatRepository, warehouseRepository, settingsStore, 
                   discardedTickets, lotRepository, productRepository, salesOrderService, addressMapper, messageFactory, paramsFactory, 
                   invoiceService, deliveryNoteService, purchaseOrderService, incomingDeliveryNoteService, purchaseInvoiceService, countryNameConverter,
                   supplierRepository)
        {
        }

        protected override string ElementName
        {
            get { return "IncomingDeliveryNotes"; }
        }

        /// <summary>
        /// Runs once per note, in the date order set by SortExpression, because the base SaveItems
        /// loop calls it for each item.
        /// </summary>
        protected override void SaveItem(IncomingDeliveryNoteModel model, GlobalData cache)
        {
            this.SaveIncomingDeliveryNote(model, cache);
            this.FlushAndEvictAllDocuments();
        }

        protected override string FormatErrorMessage(IncomingDeliveryNoteModel item)
        {
            // The message names the series and number, so a failed import points at one specific
            // note.
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_INCOMING_DELIVERY_NOTE, item.Serie, item.Number);
        }

        protected override Func<IncomingDeliveryNoteModel, object> SortExpression
        {
            // Notes sharing the same date stay in the order they were read, because the base class
            // sorts them with OrderBy.
            get { return x => x.Date; }
        }

        /// <summary>
        /// Runs only after every note was saved and the base flush succeeded.
        /// </summary>
        protected override ImportResult AfterSaveItems(System.Collections.Generic.IEnumerable<IncomingDeliveryNoteModel> items, GlobalData global)
        {
            items.GroupBy(x => x.Serie).Each(group =>
            {
                // Single requires exactly one cached series with the group's name; with none or
                // several it throws, and the exception leaves ImportFrom.
                Serie series = global.Series.Single(x => x.Name == group.Key);
                int maxNumber = group.Max(i => i.Number);

                // The number only ever rises: with LastNumber 120, imported numbers 118 and 125
                // give 125, while 100 and 110 leave it at 120.
                series.LastNumber = maxNumber > series.LastNumber ? maxNumber : series.LastNumber;
                UnitOfWork.CurrentSession.SaveOrUpdate(series);
                // The session is flushed after each series rather than once after the loop.
                UnitOfWork.CurrentSession.Flush();
            });

            return ImportResult.Valid();
        }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
