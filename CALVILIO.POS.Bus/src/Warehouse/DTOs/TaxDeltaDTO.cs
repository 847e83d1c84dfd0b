/*
 * Same shape as TaxDTO but with an integer VatId. The rates, gross, tax and surcharge are decimals
 * starting at zero.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class TaxDeltaDTO
{
    public TaxDeltaDTO()
    {
        VatId = 0;
        VatRate = decimal.Zero;
        SurchargeRate = decimal.Zero;
        Gross = decimal.Zero;
        Tax = decimal.Zero;
        Surcharge = decimal.Zero;
    }

    public int VatId { get; set; }
    public decimal VatRate { get; set; }
    public decimal SurchargeRate { get; set; }
    public decimal Gross { get; set; }
    public decimal Tax { get; set; }
    public decimal Surcharge { get; set; }
}
