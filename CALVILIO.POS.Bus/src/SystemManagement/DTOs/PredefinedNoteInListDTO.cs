using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for a predefined note, with the names of the product groups it is valid for joined
    /// into one summary text.
    /// </summary>
    public class PredefinedNoteInListDTO : IWithIdentity
    {
        public PredefinedNoteInListDTO()
        {
            Id = 0;
            Text = string.Empty;
            Priority = 0;
            ValidForAllGroups = true;
            ProductGroupsSummary = string.Empty;
        }

        public int Id { get; set; }
        public string Text { get; set; }
        public int Priority { get; set; }
        public bool ValidForAllGroups { get; set; }
        public string ProductGroupsSummary { get; set; }
    }
}
