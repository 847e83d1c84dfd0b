/*
 * Imports family records read from a document. Each item is saved on its own first. Once all items
 * are stored, parent links are resolved and checked in one pass over every family in the database.
 * Resolving parents afterwards lets an item name a parent that appears later in the same document.
 * Optional fields that are absent from an item leave the stored value unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class FamilyImporter<TDocument> : Importer<TDocument, FamilyModel>
    {
        private readonly IDisplayOrderDAO displayOrderDAO;

        public FamilyImporter(ILog logger, IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader, IDisplayOrderDAO displayOrderDao, IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        {
            displayOrderDAO = displayOrderDao;
        }

        protected override string ElementName
        {
            get { return "Families"; }
        }
        
        protected override string FormatErrorMessage(FamilyModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_FAMILY, item.Id, item.Name);
        }

        protected override void SaveItem(FamilyModel model, GlobalData global)
        {
            var family = UnitOfWork.CurrentSession.Get<Domain.Catalogue.Family>(model.Id);
            if (family == null)
            {
                family = new Domain.Catalogue.Family(model.Name).SetIdFromIntegrationServices(model.Id);
                UpdateDeletionDate(family, model.DeletionDate);
                // Replicate keeps the id taken from the document instead of generating one. With
                // ReplicationMode.Exception it fails if a row with that id already exists.
                UnitOfWork.CurrentSession.Replicate(family, ReplicationMode.Exception);
            }

            model.ShowInPos.IfPresent(show => family.ShowInPos = show);

            UpdateNameAndStyle(family, model.Name, model.ButtonText, model.Color);
            UpdateDeletionDate(family, model.DeletionDate);

            // asignamos el orden
            model.Order.IfPresent(order =>
            {
                // The same priority is written for every POS group in the global data, so all
                // groups give this family one shared position.
                global.PosGroups.ToList().ForEach(g => displayOrderDAO.SetFamilyPriority(g.Id, family, order));
            });

            // Flushing before Evict writes the pending changes to the database, and Evict then
            // detaches the entity from the session. Evicting first would drop the unsaved changes.
            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Evict(family);
        }

        protected override ImportResult AfterSaveItems(IEnumerable<FamilyModel> items, GlobalData global)
        {
            return UpdateParentFamilies(items);
        }

        protected override Func<FamilyModel, object> SortExpression
        {
            // An item with a present, non-null deletion date is keyed by that date. Every other
            // item gets DateTime.MaxValue, the largest possible key.
            get { return x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue; }
        }

        /// <summary>
        /// Asigna el padre de cada <paramref name="families"/> verificando las siguientes restricciones:
        ///     - Las familias que no tengan asignado el padre no lo modifican
        ///     - El padre no puede ser la misma familia
        ///     - No se puede cambiar el padre de la familia si ya es padre de otras familias
        /// </summary>
        private ImportResult UpdateParentFamilies(IEnumerable<FamilyModel> families)
        {
            // Loads every family in the database, not only those in this import, so parent lookups
            // and the hierarchy check also cover existing families.
            var importedFamilies = UnitOfWork.CurrentSession.QueryOver<Domain.Catalogue.Family>().List();

            // Primero actualizamos el padre de cada familia
            foreach (var f in families)
            {
                try
                {
                    var childFamily = importedFamilies.SingleOrDefault(x => x.Id == f.Id);
                    Check.Assert(childFamily != null, "Al asignar familias padre ya deberían estar guardadas todas las familias en la base de datos");

                    // An absent ParentFamilyId leaves the current parent untouched, while an
                    // explicit null clears it to Family.Null.
                    if (!f.ParentFamilyId.IsPresent)
                        continue;

                    if (!f.ParentFamilyId.HasValue)
                    {
                        childFamily.ParentFamily = Domain.Catalogue.Family.Null;
                        continue;
                    }
                    
                    var parentFamily = importedFamilies.SingleOrDefault(x => x.Id == f.ParentFamilyId.Value);

                    if (parentFamily == null)
                        throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_PARENT_FAMILY_ID, f.Id, f.Name, f.ParentFamilyId.Value));

                    childFamily.ParentFamily = parentFamily;
                    // The child takes on its parent's major group.
                    childFamily.MajorGroup = parentFamily.MajorGroup;
                }
                catch (Exception ex)
                {
                    var message = Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_FAMILY, f.Id, f.Name);
                    logger.Error(message, ex);
                    // The first failing item stops the loop and its error is returned; later items
                    // are not processed.
                    return ImportResult.Failure(message, ex);
                }
            }

            // Verificamos que todas las familias se hayan podido asignar correctamente.
            foreach (var family in importedFamilies)
            {
                // Only families that have a parent are checked, because such a family may not
                // itself be a parent, which keeps the hierarchy at most two levels deep. For
                // example, if A parents B and B parents C, B fails. A family set as its own parent
                // also fails, since it both has a parent and is one.
                if (family.ParentFamily == Domain.Catalogue.Family.Null) continue;

                var isParentForOtherFamilies = importedFamilies.Any(x => x.ParentFamily == family);

                if (isParentForOtherFamilies)
                {
                    var message = Localize.Text(Res.Msg.MSG_CANNOT_SET_AS_PARENT_FAMILY_BECAUSE_IT_HAS_CHILDREN, family.Id, family.Name);

                    return ImportResult.Failure(message);
                }
            }

            return ImportResult.Valid();
        }
    }
}
