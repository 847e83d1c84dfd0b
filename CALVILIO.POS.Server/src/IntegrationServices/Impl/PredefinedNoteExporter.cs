/*
 * Exports every stored predefined note as a PredefinedNoteModel under the PredefinedNotes element.
 * GetItemsToExport supplies the sequence that the MasterDataExporter base writes through the model
 * writer. Optional fields are wrapped with their element names.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class PredefinedNoteExporter<TDocument> : MasterDataExporter<TDocument, PredefinedNoteModel>
    {
        public PredefinedNoteExporter(IModelWriter<TDocument> writer)
            : base(writer)
        {
        }

        protected override string ElementName => "PredefinedNotes";

        protected override IEnumerable<PredefinedNoteModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
           // List runs the query at once and loads all notes, deleted ones included, while the
           // Select mapping waits until the sequence is enumerated. ValidGroups keeps only groups
           // of type Family: a note linked to two families and one other group exports the two
           // family ids.
           return UnitOfWork.CurrentSession.QueryOver<PredefinedNote>()
                .List()
                .Select(note => new PredefinedNoteModel
                {
                    Id = note.Id,
                    Text = note.Text,
                    ButtonText = note.Style.Text.AsFound("ButtonText"),
                    Color = note.Style.BackColor.AsFound("Color"),
                    ValidForAllGroups = note.ValidForAllGroups,
                    Priority = note.Priority,
                    DeletionDate = note.DeletionDate.AsOptional("DeletionDate"),
                    ValidGroups = note.ValidGroups.Where(x => x.Type == CALVILIO.POS.Common.Ordering.ProductGroupType.Family)
                                                  .Select(x => x.Id).ToArray(),
                    ShowInPos = note.ShowInPos.AsFound("ShowInPos"),
                    ShowInDigitalMenu = note.ShowInDigitalMenu.AsFound("ShowInDigitalMenu")
                });
        }
    }
}
