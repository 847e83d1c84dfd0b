/*
 * Exports predefined notes as "Notas de preparación" rows. For each note it writes the text and
 * priority, then splits the note's valid product groups into comma-separated lists of family names
 * and category names. It ends each row with the button text, a hex color and an empty image cell,
 * in the same order as CreateTable's columns.
 */
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Export
{
    public class PredefinedNotesExporter : ITableExporter
    {
        private readonly IPredefinedNoteRepository repository;

        public PredefinedNotesExporter(IPredefinedNoteRepository repository)
        {
            this.repository = repository;
        }

        public Common.Maybe<DataTable> GetTableToExport(ServerSettings settings)
        {
            var table = CreateTable();
            foreach (var note in repository.FindAll())
            {
                var row = new List<object>
                {
                    note.Text,
                    note.Priority
                };
                // Groups are filtered by type, so a group that is neither a Family nor a Category
                // appears in neither column. When no group matches, string.Join returns an empty
                // string.
                row.Add(string.Join(", ", note.ValidGroups.Where(gp => gp.Type == ProductGroupType.Family)
                                                          .Select(gp => gp.Name)));
                row.Add(string.Join(", ", note.ValidGroups.Where(gp => gp.Type == ProductGroupType.Category)
                                                          .Select(gp => gp.Name)));
                row.Add(note.Style.Text);
                // Builds "#RRGGBB" from the red, green and blue bytes of the back color. For
                // example, 255, 128 and 0 give "#FF8000". The alpha channel is dropped.
                row.Add("#" + note.Style.BackColor.R.ToString("X2") + note.Style.BackColor.G.ToString("X2") + note.Style.BackColor.B.ToString("X2"));
                // The Imagen column rejects null, so an empty string fills it.
                row.Add("");
                table.Rows.Add(row.ToArray());
            }
            return table;
        }

        private static DataTable CreateTable()
        {
            var table = new DataTable("Notas de preparación");

            table.Columns.Add("Texto", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Prioridad", typeof(int)).AllowDBNull = false;
            table.Columns.Add("Familias", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Categorías", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Texto Botón", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Color", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Imagen", typeof(string)).AllowDBNull = false;
            return table;
        }
    }
}
