/*
 * Editable coupon print template: a named layout with a column count and its template elements,
 * plus a list of installed printer names. Both arrays start empty, and NumberOfColumns starts at
 * 0.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CouponPrintTemplateForEditionDTO : IWithIdentity
    {
        public CouponPrintTemplateForEditionDTO()
        {
            Id = 0;
            Name = string.Empty;
            NumberOfColumns = 0;
            Elements = new TemplateElementDTO[0];
            InstalledPrinters = new string[0];
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int NumberOfColumns { get; set; }
        public TemplateElementDTO[] Elements { get; set; }
        public string[] InstalledPrinters { get; set; }
    }
}
