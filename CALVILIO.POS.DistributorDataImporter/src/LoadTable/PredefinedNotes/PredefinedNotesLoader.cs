using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.PredefinedNotes;

/// <summary>
/// Loader for predefined notes
/// </summary>
public class PredefinedNotesLoader : TableLoader<PredefinedNotesRow>
{
    /// <summary>
    /// Initializes a new <see cref="PredefinedNotesLoader"/> instance
    /// </summary>
    public PredefinedNotesLoader()
        : base(new PredefinedNotesColumnValidator(), new PredefinedNotestRowValidator()) { }

    /// <inheritdoc/>
    protected override string TableRegexPattern => @"(Notas de preparación)";
        
    /// <inheritdoc/>
    protected override PredefinedNotesRow CreateRow(DataRow row) => new (row);
}
