/*
 * Copies a TaxDelta's gross amount, tax, surcharge, surcharge rate, VAT rate and VAT id one to one
 * into a TaxDeltaDTO. No value is computed, rounded or looked up, so amounts reach the DTO exactly
 * as the domain object holds them.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class TaxDeltaToTaxDeltaDTOMapper : IMapper<TaxDelta, TaxDeltaDTO>
    {
        public TaxDeltaDTO Map(TaxDelta source)
        {
            return new TaxDeltaDTO
                       {
                           Gross = source.Gross,
                           Surcharge = source.Surcharge,
                           SurchargeRate = source.SurchargeRate,
                           Tax = source.Tax,
                           VatId = source.VatId,
                           VatRate = source.VatRate
                       };
        }
    }
}
