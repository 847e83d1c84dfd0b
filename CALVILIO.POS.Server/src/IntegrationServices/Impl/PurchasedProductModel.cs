/*
 * Describes the product on a purchase line: ids with their names, the VAT and surcharge rates, and
 * optional supplier reference, size and colour. FamilyId can be absent, explicitly null or a
 * value, while FamilyName can only be absent or present.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.POS.Server.Extensions;

    public class PurchasedProductModel
    {
        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public int PurchaseUnitId { get; set; }
        public string PurchaseUnitName { get; set; }
        public XOptionalNullable<int> FamilyId { get; set; }
        public XOptional<string> FamilyName { get; set; }
        public int VatId { get; set; }
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public XOptional<string> ProductSupplierReference { get; set; }
        public XOptional<int> SizeId { get; set; }
        public XOptional<int> ColorId { get; set; }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
