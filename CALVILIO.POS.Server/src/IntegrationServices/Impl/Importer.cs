/*
 * Imports one kind of entity from a parsed integration document. Subclasses supply the element
 * name, the per-item save, the error text and the sort key. ImportFrom validates the document,
 * reads the models for that element and sorts them. Inside one GlobalData scope it then calls
 * BeforeSaveItems, SaveItems and AfterSaveItems, returning the first failed ImportResult.
 * SaveItems hands each model to SaveItem and flushes the current unit-of-work session once at the
 * end. Protected helpers cover the stock-module check, logical deletion dates and renaming
 * stylable entities.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain;
    using CALVILIO.POS.Domain.Factories;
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
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    public abstract class Importer<TDocument, TModel> : IImporter<TDocument>
        where TModel : class
    {
        protected readonly ILog logger;
        private readonly IDocumentValidator<TDocument> validator;
        private readonly IModelReader<TDocument> reader;
        /// <summary>
        /// Only AssertStockModuleIsEnabled reads this store, and it loads the settings again on
        /// every call.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;

        /// <summary>
        /// Passed to both the validator and the reader to select this importer's part of the
        /// document, and used in the flush error message.
        /// </summary>
        protected abstract string ElementName { get; }
        protected abstract void SaveItem(TModel model, GlobalData global);
        protected abstract string FormatErrorMessage(TModel item);
        /// <summary>
        /// OrderBy is a stable sort, so models with equal keys keep the order the reader returned
        /// them in.
        /// </summary>
        protected abstract Func<TModel, object> SortExpression { get; }

        protected Importer(
            ILog logger,
            IDocumentValidator<TDocument> validator,
            IModelReader<TDocument> reader,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.logger = logger;
            this.validator = validator;
            this.reader = reader;
            this.settingsStore = settingsStore;
        }

        /// <summary>
        /// Valida la información proporcionada en el documento.
        /// </summary>
        public ImportResult ValidateFrom(TDocument document)
        {
            return validator.ValidateFrom(document, ElementName);
        }

        /// <summary>
        /// Importa la información proporcionada en el documento.
        /// </summary>
        public ImportResult ImportFrom(TDocument document)
        {
            // Validation runs first, so the reader never sees a document that failed validation.
            ImportResult result = ValidateFrom(document);
            if (!result.Success)
            {
                return result;
            }

            IEnumerable<TModel> readItems;
            result = reader.ReadFrom(document, ElementName, out readItems);
            // A successful read with no items returns that success result straight away: no
            // GlobalData is created and neither hook runs.
            if (!result.Success || !readItems.Any())
            {
                return result;
            }

            // The sort is materialised once, so the hooks and SaveItems all walk the same ordered
            // array without sorting or reading again.
            readItems = readItems.OrderBy(SortExpression).ToArray();

            // The same cache instance is shared by all three steps and is disposed on every return
            // path, including the early failures.
            using (GlobalData cache = new GlobalData())
            {
                result = BeforeSaveItems(readItems, cache);
                if (!result.Success)
                {
                    return result;
                }

                result = SaveItems(readItems, cache);
                if (!result.Success)
                {
                    return result;
                }

                return AfterSaveItems(readItems, cache);
            }
        }

        protected virtual ImportResult BeforeSaveItems(IEnumerable<TModel> items, GlobalData cache)
        {
            return ImportResult.Valid();
        }

        protected virtual ImportResult AfterSaveItems(IEnumerable<TModel> items, GlobalData global)
        {
            return ImportResult.Valid();
        }

        protected void AssertStockModuleIsEnabled()
        {
            ServerSettings settings = settingsStore.Load();

            if (!settings.EnableStockModule)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_STOCK_MODULE_IS_NOT_ENABLED_ON_INTEGRATION_SERVICES));
            }
        }

        /// <summary>
        /// The loop stops at the first item whose SaveItem throws, so later items are not attempted
        /// and the flush below does not run.
        /// </summary>
        protected ImportResult SaveItems(IEnumerable<TModel> items, GlobalData global)
        {
            foreach (TModel item in items)
            {
                try
                {
                    SaveItem(item, global);
                }
                catch (Exception error)
                {
                    string message = FormatErrorMessage(item);
                    logger.Error(message, error);
                    return ImportResult.Failure(message, error);
                }
            }

            try
            {
                // The flush runs once, after every item was accepted; a flush error is reported
                // against the whole element rather than a single item.
                UnitOfWork.CurrentSession.Flush();
            }
            catch (Exception error)
            {
                string message = Localize.Text(Res.Msg.MSG_CANNOT_IMPORT_ENTITIES, ElementName);
                this.logger.Error(message, error);

                return ImportResult.Failure(message, error);
            }

            return ImportResult.Valid();
        }

        /// <summary>
        /// A missing value and an explicit null both clear the date; only a present, non-null value
        /// is stored.
        /// </summary>
        protected void UpdateDeletionDate<S>(LogicalDeletionEntity<S> entity, XOptionalNullable<DateTime> deletionDate)
            where S : Entity<S>
        {
            if (!deletionDate.IsPresent)
            {
                entity.DeletionDate = null;
                return;
            }

            if (!deletionDate.HasValue)
            {
                entity.DeletionDate = null;
                return;
            }

            entity.DeletionDate = deletionDate.Value;
        }

        /// <summary>
        /// For example, with Name "Cola", Style.Text "Cola", new name "Cola Zero" and no style
        /// text, the style text becomes "Cola Zero"; had it been "COLA" it would be kept unchanged.
        /// </summary>
        protected static void UpdateNameAndStyle(IStylable stylable, string newName, XOptional<string> newStyleText, XOptional<Color> newColor)
        {
            // Comprobar si existe un texto en el estilo
            if (newStyleText.IsPresent)
            {
                stylable.Style.Text = newStyleText.Value;
            }
            // Si no existe texto en el estilo, compararlo con el nombre anterior
            // para saber si el texto que tenía era el mismo que el nombre
            else if (stylable.Name == stylable.Style.Text)
            {
                // Si lo era, le ponemos el nuevo nombre al estilo
                stylable.Style.Text = newName;
            }

            // Comprobar si existe un color nuevo
            newColor.IfPresent(color => stylable.Style.BackColor = color);

            // The name is assigned last because the check above compares the style text with the
            // old name.
            stylable.Name = newName;
        }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
