/*
 * Reads each predefined-note row from the import data and creates or updates the note whose text
 * matches exactly. Existing notes, families and categories are loaded once up front and then
 * searched in memory. Each row decides whether the note applies to all groups and attaches any
 * listed families and categories as groups. Priority, button text, color and image are copied only
 * when the row supplies them, so blank fields leave current values alone. The session is flushed
 * after every row.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.DistributorDataImporter.Import;

/// <summary>
/// Imports predefined note catalogue entries from the distributor data file.
/// </summary>
public class PredefinedNotesImporter : IImporter
{
    /// <summary>
    /// The three repositories are read only once, at the start of Import, and the image importer
    /// writes a row's image file into the note's style.
    /// </summary>
    private readonly IPredefinedNoteRepository notesRepository;
    private readonly IFamilyRepository familyRepository;
    private readonly ICategoryRepository categoryRepository;
    private readonly IImageImporter imageImporter;

    public PredefinedNotesImporter(
        IPredefinedNoteRepository notesRepository,
        IFamilyRepository familyRepository,
        ICategoryRepository categoryRepository,
        IImageImporter imageImporter)
    {
        this.notesRepository = notesRepository;
        this.familyRepository = familyRepository;
        this.categoryRepository = categoryRepository;
        this.imageImporter = imageImporter;
    }

    /// <inheritdoc cref="IImporter.Import"/>
    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        // These lists are fetched before the loop, and every lookup below searches them in memory.
        var notes = notesRepository.FindAll();
        var families = familyRepository.FindAll();
        var categories = categoryRepository.FindAll();

        foreach (var row in data.GetPredefinedNotes())
        {
            tracker.DescribeCurrentItemInProgress("Nota: {0}", row.Text);

            var predefinedNote = GetOrCreatePredefinedNote(row, notes);
            // This is true only when both the family and category cells are empty. For example,
            // Families "Vinos" with empty Categories gives false.
            predefinedNote.ValidForAllGroups = string.IsNullOrEmpty(row.Families) && string.IsNullOrEmpty(row.Categories);
            SetIfNotEmpty(row.Families, x =>
            {
                // Names are comma-separated and trimmed before matching, so "Vinos, Cervezas"
                // finds "Vinos" and "Cervezas". An unknown name aborts the import with
                // ArgumentException, and the message shows the untrimmed name.
                var splittedNames = x.Split(',');
                for (var i = 0; i < splittedNames.Length; ++i)
                {
                    var familyName = splittedNames[i];
                    var family = families.FirstOrDefault(f => f.Name == familyName.Trim());
                    if (family == null)
                    {
                        throw new ArgumentException("No existe la familia {0}".F(familyName));
                    }
                    predefinedNote.AddGroups(family.AsArray());
                }
            });
            SetIfNotEmpty(row.Categories, x =>
            {
                var splittedNames = x.Split(',');
                for (var i = 0; i < splittedNames.Length; ++i)
                {
                    var categoryName = splittedNames[i];
                    var category = categories.FirstOrDefault(c => c.Name == categoryName.Trim());
                    if (category == null)
                    {
                        throw new ArgumentException("No existe la categoría {0}".F(categoryName));
                    }
                    predefinedNote.AddGroups(category.AsArray());
                }
            });
            // A null priority keeps the note's current priority.
            Update(row.Priority, x => predefinedNote.Priority = x);
            SetIfNotEmpty(row.ButtonText, x => predefinedNote.Style.Text = x);
            if (row.HasColor)
            {
                predefinedNote.Style.BackColor = row.Color;
            }
            if (row.HasImage)
            {
                imageImporter.SetImage(predefinedNote.Style, row.ImageFile);
            }
            // Flushing per row pushes this row's pending changes before the next row starts. An
            // exception on a later row leaves earlier rows already flushed.
            UnitOfWork.CurrentSession.Flush();
        }
    }

    /// <summary>
    /// A null or empty value skips the setter, so blank cells never overwrite existing data.
    /// </summary>
    private void SetIfNotEmpty(string value, Action<string> setValue)
    {
        if (!string.IsNullOrEmpty(value))
        {
            setValue(value);
        }
    }

    private Domain.Restaurant.PredefinedNote GetOrCreatePredefinedNote(
        PredefinedNotesRow row,
        System.Collections.Generic.IList<Domain.Restaurant.PredefinedNote> notes)
    {
        // Text is compared with ordinal, case-sensitive equality.
        var existingNote = notes.FirstOrDefault(n => n.Text == row.Text);
        if (existingNote != null)
        {
            return existingNote;
        }

        var newNote = new Domain.Restaurant.PredefinedNote(row.Text);
        // A new note is saved into the current session immediately, so the later flush persists it
        // together with its groups and style.
        UnitOfWork.CurrentSession.Save(newNote);
        return newNote;
    }

    /// <summary>
    /// This is the nullable value-type counterpart of SetIfNotEmpty.
    /// </summary>
    private void Update<T>(T? maybeValue, Action<T> toUpdate)
        where T : struct
    {
        if (maybeValue.HasValue)
        {
            toUpdate(maybeValue.Value);
        }
    }
}
