/*
 * Imports predefined notes from the PredefinedNotes element, creating or updating one note per
 * model. SaveItem looks the note up by id and inserts it under that id when absent. It then
 * overwrites the text, group rule and priority, applies the optional style and visibility fields,
 * and replaces the linked families. Errors name the note's id and text.
 */
using System;
using System.Collections.Generic;
using log4net;
using CALVILIO.POS.Bus.IntegrationServices;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class PredefinedNoteImporter<TDocument> : Importer<TDocument, PredefinedNoteModel>
    {
        public PredefinedNoteImporter(
            ILog logger,
            IDocumentValidator<TDocument> validator,
            IModelReader<TDocument> reader,
            IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        {
        }

        protected override string ElementName => "PredefinedNotes";

        protected override void SaveItem(PredefinedNoteModel model, GlobalData global)
        {
            var note = UnitOfWork.CurrentSession.Get<PredefinedNote>(model.Id);
            if (note == null)
            {
                // A new note gets the integration id and its deletion date before Replicate.
                // ReplicationMode.Exception inserts it under that id and throws if a row with that
                // id already exists.
                note = new PredefinedNote(model.Text).SetIdFromIntegrationServices(model.Id);
                UpdateDeletionDate(note, model.DeletionDate);
                UnitOfWork.CurrentSession.Replicate(note, NHibernate.ReplicationMode.Exception);
            }

           UpdateDeletionDate(note, model.DeletionDate);
            note.Text = model.Text;
            note.ValidForAllGroups = model.ValidForAllGroups;
            note.Priority = model.Priority;

            // Style text, colour and both visibility flags are set only through IfPresent, so a
            // model without them leaves the note's current values.
            model.ButtonText.IfPresent(text => note.Style.Text = text);
            model.Color.IfPresent(color => note.Style.BackColor = color);
            model.ShowInPos.IfPresent(showInPos => note.ShowInPos = showInPos);
            model.ShowInDigitalMenu.IfPresent(showInDigitalMenu => note.ShowInDigitalMenu = showInDigitalMenu);

            // Clearing first makes the linked families match the model exactly rather than adding
            // to the old set.
            note.ClearGroups(); 
            note.AddGroups(GetFamilies(model));
        }

        /// <summary>
        /// Resolves each id in ValidGroups to a Family, in order, and throws ArgumentException
        /// naming the note text and the first unknown id. An empty array gives an empty list.
        /// </summary>
        private IEnumerable<IProductGroup> GetFamilies(PredefinedNoteModel item)
        {
            var validFamilies = new List<IProductGroup>();
            foreach (var familyId in item.ValidGroups)
            {
                var family = UnitOfWork.CurrentSession.Get<Family>(familyId);

                if (family == null)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_FAMILY_ID_WHILE_IMPORTING_PREDEFINED_NOTE, item.Text, familyId));
                }

                validFamilies.Add(family);
            }
            return validFamilies;
        }

        protected override string FormatErrorMessage(PredefinedNoteModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_PREDEFINED_NOTE, item.Id, item.Text);
        }

        /// <summary>
        /// Deleted items are keyed by their deletion date and the rest by DateTime.MaxValue, the
        /// largest key, so in ascending order they follow every dated item.
        /// </summary>
        protected override Func<PredefinedNoteModel, object> SortExpression => x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue;
    }
}
