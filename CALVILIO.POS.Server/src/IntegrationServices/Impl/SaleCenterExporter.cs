/*
 * Exports sale centres as SaleCenterModel records under the "SaleCenters" element, using the
 * writer passed to the base exporter. GetItemsToExport loads every SaleCenter in the current
 * unit-of-work session with no filter. It collapses duplicate root rows and maps each centre field
 * by field. Most values are tagged with AsFound; the deletion date is tagged with AsOptional
 * instead.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Bus.IntegrationServices.DTOs;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Server.Extensions;
    using CALVILIO.Stack.Persistence;
    using NHibernate.Transform;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Exports every sale centre with no filter, deleted ones included, since the deletion date is
    /// written out.
    /// </summary>
    public class SaleCenterExporter<TDocument> : MasterDataExporter<TDocument, SaleCenterModel>
    {
        public SaleCenterExporter(IModelWriter<TDocument> writer)
            : base(writer)
        {
        }

        protected override string ElementName
        {
            get
            {
                return "SaleCenters";
            }
        }

        /// <summary>
        /// The params argument is not used here.
        /// </summary>
        protected override IEnumerable<SaleCenterModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // List runs the query at once, but Select is deferred, so the mapping runs only when
            // the caller enumerates the result. AskForGuests is true only for OnOpenDocument or
            // OnCloseDocument; any other AskForTableCompanions value gives false. GuestProductId
            // becomes null through GetValueOr when GuestFee yields no value. DefaultPriceList.Id
            // is copied without a tag, unlike its neighbours.
            return UnitOfWork.CurrentSession.QueryOver<SaleCenter>()
                .TransformUsing(Transformers.DistinctRootEntity)
                .List()
                .Select(center => new SaleCenterModel
                {
                    Id = center.Id,
                    Name = center.Name,
                    ButtonText = center.Style.Text.AsFound("ButtonText"),
                    Color = center.Style.BackColor.AsFound("Color"),
                    PriceListId = center.DefaultPriceList.Id,
                    CurrentPriceListId = center.PriceList.Id.AsFound("CurrentPriceListId"),
                    AskForGuests = center.AskForTableCompanions.IsIn(WhenAskForTableCompanions.OnOpenDocument, WhenAskForTableCompanions.OnCloseDocument) ? true.AsFound("AskForGuests") : false.AsFound("AskForGuests"),
                    WhenAskForGuests = center.AskForTableCompanions.AsFound("WhenAskForGuests"),
                    WhenAskForFriendlyName = center.AskForFriendlyName.AsFound("WhenAskForFriendlyName"),
                    GuestProductId = center.GuestFee.ToMaybe().Convert(x => (int?)x.Id).GetValueOr((int?)null).AsFound("GuestProductId"),
                    SaleLocations = center.Locations.ToArray(),
                    DeletionDate = center.DeletionDate.AsOptional("DeletionDate"),
                    Priority = center.Priority.AsFound("Priority"),
                    StartTakeOutOrder = center.StartTakeOutOrderOnOpenTicket.AsFound("StartTakeOutOrder")
                });
        }
    }
}
