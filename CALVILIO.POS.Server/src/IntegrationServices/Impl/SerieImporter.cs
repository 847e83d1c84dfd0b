/*
 * Imports document series into the single workplace of a standalone installation, one model at a
 * time through the SaveItem hook of the base importer, and then checks the workplace as a whole.
 * Each item finds or creates a series by name and raises its last number only when no higher
 * number is already in use. It then places the series in the workplace property that matches its
 * document type. After all items are saved, AfterSaveItems checks that every series slot of the
 * workplace holds a series of the matching type, and reports a mismatch as a failure result
 * instead of throwing.
 */
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class SerieImporter<TDocument>(
        log4net.ILog logger, 
        IDocumentValidator<TDocument> validator, 
        IModelReader<TDocument> reader,
        Domain.Repositories.ISerieRepository repository,
        IObjectPersister<ServerSettings> settingsStore)
        : Importer<TDocument, SerieModel>(logger, validator, reader, settingsStore)
    {
        protected override string ElementName => "Series";
        protected override void SaveItem(SerieModel model, GlobalData global)
        {
            // The settings are loaded again for every item. Any installation type other than
            // Standalone aborts this item with an exception.
            if(settingsStore.Load().InstallationType != Common.InstallationType.Standalone)
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_SERIRES_CAN_ONLY_BE_IMPORTED_IN_STANDALONE_MODE));

            // Series are matched by name only, so a model whose name already exists updates that
            // series even if its type differs. SingleOrDefault yields null when no series has the
            // name.
            var serie = UnitOfWork.CurrentSession.QueryOver<Serie>().Where(x => x.Name == model.Name).SingleOrDefault();
            if (serie == null)
            {
                serie = new Serie(model.DocumentType, model.Name);
                UnitOfWork.CurrentSession.Save(serie);
            }

            // maxNumber is the highest number already used in this series. LastNumber is only
            // overwritten when the imported value is at least that high: with a max of 120, an
            // import of 100 leaves it unchanged and an import of 150 sets it to 150. A model
            // without LastNumber never changes it.
            var maxNumber = repository.GetMaxExistingNumber(model.Name);
            if (model.LastNumber.IsPresent && maxNumber <= model.LastNumber.Value)
            {
                serie.LastNumber = model.LastNumber.Value;
            }

            // The type of a series may only change while the series has no numbered documents
            // (maxNumber not above 0). Otherwise the message reports the requested type, the
            // current max number and the existing type.
            if (maxNumber > 0 && serie.DocumentType != model.DocumentType)
            {
                throw new ArgumentException(Localize.Text(
                    Res.Msg.MSG_CANNOT_CHANGE_SERIE_TYPE_WHILE_IMPORTING, 
                    [
                        model.Name, 
                        model.DocumentType.GetDescription(),
                        maxNumber,
                        serie.DocumentType.GetDescription()
                    ]));
            }

            serie.DocumentType = model.DocumentType;
            // Single() requires exactly one workplace in the global data.
            var workplace = global.Workplaces.Single();
            // The target property is found by reflection from the type name plus "Serie", for
            // example BasicInvoice gives BasicInvoiceSerie. Whatever series sat in that slot is
            // replaced.
            workplace.GetType()
                .GetProperty(serie.DocumentType + "Serie")
                .SetValue(workplace, serie);
            UnitOfWork.CurrentSession.Update(workplace);
            UnitOfWork.CurrentSession.Flush();
        }

        /// <summary>
        /// Runs once after every item has been saved, and validates the one workplace as it now
        /// stands.
        /// </summary>
        protected override ImportResult AfterSaveItems(IEnumerable<SerieModel> items, GlobalData global)
        {
            var workplace = global.Workplaces.Single();
            return ValidateNewSettings(workplace);
        }

        /// <summary>
        /// Each slot is checked in turn, and the first mismatch stops the checks. The mismatch is
        /// logged and returned as a failure, with its message wrapped in the localized import
        /// error.
        /// </summary>
        private ImportResult ValidateNewSettings(Workplace workplace)
        {
            try
            {
                AssertSerieType(workplace.BasicInvoiceSerie, Common.Documents.DocumentType.BasicInvoice);
                AssertSerieType(workplace.StandardInvoiceSerie, Common.Documents.DocumentType.StandardInvoice);
                AssertSerieType(workplace.BasicRefundSerie, Common.Documents.DocumentType.BasicRefund);
                AssertSerieType(workplace.StandardRefundSerie, Common.Documents.DocumentType.StandardRefund);
                AssertSerieType(workplace.DeliveryNoteSerie, Common.Documents.DocumentType.DeliveryNote);
                AssertSerieType(workplace.SalesOrderSerie, Common.Documents.DocumentType.SalesOrder);
            }
            catch (Exception e)
            {
                var errorMsg = Localize.Text(Res.Msg.MSG_CANNOT_IMPORT_SERIES_BECAUSE_STATE_WOULD_BE_INVALID, e.Message);
                logger.Error(errorMsg, e);
                return ImportResult.Failure(errorMsg, e);
            }

            return ImportResult.Valid();
        }

        private static void AssertSerieType(Serie serie, Common.Documents.DocumentType expectedType)
        {
            if (serie.DocumentType != expectedType)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_TYPE_OF_SERIE_HAS_BEEN_CHANGED, [serie.Name, expectedType.GetDescription(), serie.DocumentType.GetDescription()]));
            }
        }

        /// <summary>
        /// Items are ordered by their document type.
        /// </summary>
        protected override Func<SerieModel, object> SortExpression => x => x.DocumentType;

        protected override string FormatErrorMessage(SerieModel item) => Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_SERIE, [item.DocumentType.GetDescription(), item.Name]);
    }

    public class SerieModel
    {
        /// <summary>
        /// LastNumber starts as NotFound, so a missing element reads as not present rather than as
        /// zero.
        /// </summary>
        public SerieModel() => this.LastNumber = XOptionalNullable<int>.NotFound(nameof(LastNumber));
        public string Name { get; set; }

        public XOptionalNullable<int> LastNumber { get; set; }

        public Common.Documents.DocumentType DocumentType { get; set; }
    }
}
