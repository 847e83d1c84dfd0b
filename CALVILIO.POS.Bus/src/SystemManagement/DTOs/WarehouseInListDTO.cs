/*
 * Describes a warehouse for list views: address, summaries, fiscal data, and its cost price and
 * restock supplier policies. It has value equality: Equals compares field by field, and
 * GetHashCode folds the same fields into one number, so instances that compare equal also hash
 * alike and work as dictionary keys or in sets.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class WarehouseInListDTO : IWithIdentity
{
    /// <summary>
    /// Strings start empty and each policy gets a fixed default enum value, so a new instance holds
    /// no null strings.
    /// </summary>
    public WarehouseInListDTO()
    {
        Id = 0;
        Name = "";
        Street = string.Empty;
        ZipCode = string.Empty;
        Region = string.Empty;
        City = string.Empty;
        GroupsSummary = string.Empty;
        WorkplaceSummary = string.Empty;
        UseFiscalInfoInDocuments = false;
        Cif = string.Empty;
        FiscalName = string.Empty;
        PurchaseCostPricePolicy = PurchaseCostPricePolicy.PurchasePrice;
        TransferCostPricePolicy = TransferCostPricePolicy.OriginCostPrice;
        ProductionCostPricePolicy = ProductionCostPricePolicy.ProductionCost;
        RestockSupplierSearchMode = SupplierSearchMode.Default;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Street { get; set; }
    public string ZipCode { get; set; }
    public string Region { get; set; }
    public string City { get; set; }
    public string GroupsSummary { get; set; }
    public string WorkplaceSummary { get; set; }
    public bool UseFiscalInfoInDocuments { get; set; }
    public string Cif { get; set; }
    public string FiscalName { get; set; }
    public PurchaseCostPricePolicy PurchaseCostPricePolicy { get; set; }
    public TransferCostPricePolicy TransferCostPricePolicy { get; set; }
    public ProductionCostPricePolicy ProductionCostPricePolicy { get; set; }
    public SupplierSearchMode RestockSupplierSearchMode { get; set; }

    /// <summary>
    /// Compares the id, texts, flag and the three cost price policies with ==; string == is ordinal
    /// and accepts null on either side. It expects other not to be null, which Equals(object)
    /// checks before calling it.
    /// </summary>
    protected bool Equals(WarehouseInListDTO other)
    {
        return Id == other.Id && 
            Name == other.Name &&
            Street == other.Street &&
            ZipCode == other.ZipCode &&
            Region == other.Region &&
            City == other.City &&
            GroupsSummary == other.GroupsSummary &&
            WorkplaceSummary == other.WorkplaceSummary &&
            UseFiscalInfoInDocuments == other.UseFiscalInfoInDocuments &&
            Cif == other.Cif &&
            FiscalName == other.FiscalName &&
            PurchaseCostPricePolicy == other.PurchaseCostPricePolicy &&
            TransferCostPricePolicy == other.TransferCostPricePolicy &&
            ProductionCostPricePolicy == other.ProductionCostPricePolicy;
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires exactly the same runtime type, so a subclass instance is not equal to a base
        // instance even when every compared field matches.
        return obj.GetType() == GetType() && Equals((WarehouseInListDTO)obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the repeated multiply wrap around on overflow instead of throwing when
        // the build checks arithmetic.
        unchecked
        {
            var hashCode = Id;
            // Each step multiplies the running value by the odd prime 397 and XORs in the next
            // field, with a null string adding 0. Example: Id 2 and a null Name give 2 * 397 ^ 0 =
            // 794.
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Street != null ? Street.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (ZipCode != null ? ZipCode.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Region != null ? Region.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (City != null ? City.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (GroupsSummary != null ? GroupsSummary.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (WorkplaceSummary != null ? WorkplaceSummary.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ UseFiscalInfoInDocuments.GetHashCode();
            hashCode = (hashCode * 397) ^ (Cif != null ? Cif.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (FiscalName != null ? FiscalName.GetHashCode() : 0);
            // Enum fields contribute their underlying int value.
            hashCode = (hashCode * 397) ^ ((int)PurchaseCostPricePolicy);
            hashCode = (hashCode * 397) ^ ((int)TransferCostPricePolicy);
            hashCode = (hashCode * 397) ^ ((int)ProductionCostPricePolicy);
            return hashCode;
        }
    }
}
