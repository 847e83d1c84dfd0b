/*
 * Holds an id, name, family name, PLU and barcode, with the strings started empty rather than
 * null; there is no equality override, so instances compare by reference.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SaleFormatForKeyDTO
    {
        public SaleFormatForKeyDTO()
        {
            Id = 0;
            Name = "";
            FamilyName = "";
            PLU = "";
            Barcode = "";
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string FamilyName { get; set; }
        public string PLU { get; set; }
        public string Barcode { get; set; }
    }
}
