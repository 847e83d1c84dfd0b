/*
 * One tax line: an identifier, the VAT and surcharge rates, and the gross base with its tax and
 * surcharge amounts. All are decimals that start at zero.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class TaxDTO
{
    public TaxDTO()
    {
        VatRate = decimal.Zero;
        SurchargeRate = decimal.Zero;
        Gross = decimal.Zero;
        Tax = decimal.Zero;
        Surcharge = decimal.Zero;
        VatId = decimal.Zero;
    }

    public decimal VatId { get; set; }
    public decimal VatRate { get; set; }
    public decimal SurchargeRate { get; set; }
    public decimal Gross { get; set; }
    public decimal Tax { get; set; }
    public decimal Surcharge { get; set; }
}
