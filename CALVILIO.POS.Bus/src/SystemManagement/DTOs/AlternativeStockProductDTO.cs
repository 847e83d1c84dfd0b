using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// A product found by text in the search for alternative stock products, with its family name
    /// and its categories as summary text.
    /// </summary>
    public class AlternativeStockProductDTO : IWithIdentity
    {
        public AlternativeStockProductDTO()
        {
            Id = 0;
            Name = string.Empty;
            FamilyName = string.Empty;
            CategorySummary = string.Empty;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string FamilyName { get; set; }
        public string CategorySummary { get; set; }
    }
}
