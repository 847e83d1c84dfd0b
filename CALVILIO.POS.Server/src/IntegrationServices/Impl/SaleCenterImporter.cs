/*
 * Imports sale centers, creating each under the id given in the document when it does not exist
 * yet. Every model is then applied in full: name and style, default and current price lists, guest
 * prompts, guest fee product, deletion date and locations. The session is flushed and the center
 * evicted at the end of each item. Server settings are loaded once, when the importer is built,
 * and decide whether newly created centers are valid for all POS groups.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Infrastructure.Configuration;
    using CALVILIO.POS.Infrastructure.System;
    using CALVILIO.POS.Server.Extensions;
    using CALVILIO.Stack.Persistence;
    using log4net;
    using NHibernate;
    using System;
    using System.Drawing;
    using System.Linq;

    public class SaleCenterImporter<TDocument> : Importer<TDocument, SaleCenterModel>
    {
        private readonly ServerSettings settings;

        public SaleCenterImporter(ILog logger, IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader, IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        {
            // Loaded once at construction, so later settings changes are not seen by this importer
            // instance.
            settings = settingsStore.Load();
        }

        protected override string ElementName
        {
            get
            {
                return "SaleCenters";
            }
        }

        protected override void SaveItem(SaleCenterModel model, GlobalData global)
        {
            var saleCenter = UnitOfWork.CurrentSession.Get<SaleCenter>(model.Id);
            // The default price list is resolved before any creation, so an unknown id throws
            // without inserting a new center.
            var priceList = global.PriceLists.SingleOrDefault(x => x.Id == model.PriceListId);
            if (priceList == null)
            {
                throw new ArgumentException(Localize.Text(Msg.MSG_INVALID_PRICE_LIST_ID, model.Name, model.PriceListId));
            }

            if (saleCenter == null)
            {
                var inactivity = new InactivityConfiguration();
                saleCenter = new SaleCenter(model.Name, priceList, inactivity).SetIdFromIntegrationServices(model.Id);
                saleCenter.Warehouse = global.DefaultWarehouse;
                // The deletion date is set before Replicate so a new center is inserted with it.
                base.UpdateDeletionDate(saleCenter, model.DeletionDate);
                // ReplicationMode.Exception inserts the center under the imported id and throws if
                // a row with that id already exists.
                UnitOfWork.CurrentSession.Replicate(saleCenter, ReplicationMode.Exception);
                saleCenter.ValidForAllPosGroups = settings.InstallationType == InstallationType.Server; //Los locales creados desde la bo se crean con validForAllPosGroups = true
            }
            Importer<TDocument, SaleCenterModel>.UpdateNameAndStyle(saleCenter, model.Name, model.ButtonText, model.Color);
            saleCenter.SetDefaultPriceList(priceList);
            model.CurrentPriceListId.IfPresent(id =>
            {
                var currentPriceList = global.PriceLists.SingleOrDefault(x => x.Id == model.CurrentPriceListId.Value);
                if (currentPriceList == null)
                {
                    throw new ArgumentException(Localize.Text(Msg.MSG_INVALID_PRICE_LIST_ID, model.Name, id));
                }

                saleCenter.SetCurrentPriceList(currentPriceList);
            });
            model.StartTakeOutOrder.IfPresent(startTakeOut => saleCenter.StartTakeOutOrderOnOpenTicket = startTakeOut);
            // When both elements are present, WhenAskForGuests runs second and overrides the value
            // mapped from the boolean AskForGuests.
            model.AskForGuests.IfPresent(ask => saleCenter.AskForTableCompanions = ask ? WhenAskForTableCompanions.OnOpenDocument : WhenAskForTableCompanions.Never);
            model.WhenAskForGuests.IfPresent(when => saleCenter.AskForTableCompanions = when);
            model.WhenAskForFriendlyName.IfPresent(when => saleCenter.AskForFriendlyName = when);
            UpdateGuestProduct(saleCenter, model.GuestProductId);
            base.UpdateDeletionDate(saleCenter, model.DeletionDate);
            // Locations are replaced wholesale; an empty list leaves the center with none.
            saleCenter.RemoveAllLocations();
            model.SaleLocations.Each(x => saleCenter.AddLocation(x));
            UnitOfWork.CurrentSession.Flush();
            // Evicting after the flush keeps the center from staying attached to the session
            // across later items.
            UnitOfWork.CurrentSession.Evict(saleCenter);
        }

        /// <summary>
        /// Three cases: an absent element leaves GuestFee unchanged, an explicit null clears it,
        /// and an id must name an existing SaleFormat or an exception is thrown.
        /// </summary>
        private static void UpdateGuestProduct(SaleCenter saleCenter, XOptionalNullable<int> productId)
        {
            if (!productId.IsPresent)
            {
                return;
            }

            if (!productId.HasValue)
            {
                saleCenter.GuestFee = null;
                return;
            }

            var product = UnitOfWork.CurrentSession.Get<SaleFormat>(productId.Value);
            if (product == null)
            {
                throw new ArgumentException(Localize.Text(Msg.MSG_INVALID_SALE_CENTER_GUEST_PRODUCT_ID, saleCenter.Name, productId.Value));
            }

            saleCenter.GuestFee = product;
        }

        protected override string FormatErrorMessage(SaleCenterModel item)
        {
            return Localize.Text(Msg.MSG_ERROR_WHILE_IMPORTING_SALE_CENTER, item.Id, item.Name);
        }

        protected override Func<SaleCenterModel, object> SortExpression
        {
            get
            {
                // Centers without a deletion date get DateTime.MaxValue, so under an ascending
                // sort deleted centers come first, oldest deletion first, and active ones last.
                return x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue;
            }
        }
    }
}
