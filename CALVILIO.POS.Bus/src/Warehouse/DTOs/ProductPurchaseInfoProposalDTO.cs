using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

/// <summary>
/// Price and unit suggestion for buying a product, plus the units it can be bought in.
/// </summary>
public class ProductPurchaseInfoProposalDTO
{
    public ProductPurchaseInfoProposalDTO()
    {
        this.PriceProposal = new PriceProposalDTO();
        this.PurchaseUnit = new UnitOfMeasurementDTO();
        this.ExistingPurchaseUnits = new UnitOfMeasurementDTO[] { };
    }

    /// <summary>
    /// Propuesta de precio historico para este articulo.
    /// </summary>
    public PriceProposalDTO PriceProposal { get; set; }

    /// <summary>
    /// Starts as an empty object, not null. Nothing here checks that it is one of
    /// ExistingPurchaseUnits.
    /// </summary>
    public UnitOfMeasurementDTO PurchaseUnit { get; set; }

    /// <summary>
    /// Posibles unidades de compra para este producto
    /// </summary>
    public UnitOfMeasurementDTO[] ExistingPurchaseUnits
    {
        get;
        set;
    }
}
