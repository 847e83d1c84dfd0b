/*
 * Flat, display-ready row for a menu in a list, with family, categories and VAT reduced to
 * strings. FamilyId is kept alongside the family name so the row can still refer to its family by
 * key.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class MenuInListDTO : IWithIdentity
    {
        public MenuInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            FamilyId = 0;
            Family = string.Empty;
            CategorySummary = string.Empty;
            Prices = [];
            Vat = string.Empty;
            SaleableAsMain = false;
            Barcodes = [];
            BarcodeSummary = "";
        }
        public int Id { get; set; }
        public string Name { get; set; }
        public string Family { get; set; }
        public string CategorySummary { get; set; }
        public ProductPriceDTO[] Prices { get; set; }
        public string Vat { get; set; }
        public bool SaleableAsMain { get; set; }
        public string[] Barcodes { get; set; }
        /// <summary>
        /// Set independently of Barcodes, and nothing here derives one from the other.
        /// </summary>
        public string BarcodeSummary { get; set; }
        public int FamilyId { get; set; }
    }
}
