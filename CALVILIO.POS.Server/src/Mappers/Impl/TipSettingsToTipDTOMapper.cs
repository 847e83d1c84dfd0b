/*
 * Builds the tip settings DTO used for editing. The fixed tip configuration is copied, and its tip
 * VAT goes through the injected VAT mapper. The DTO also carries the choices an editor picks from:
 * every enabled VAT in the repository, mapped the same way, and all values of the TicketType enum.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl;

///
/// Entity mapper implementation.
///
public class TipSettingsToTipDTOMapper : IMapper<FixedTipSettings, TipDTO> {
    private readonly IVatRepository vatRepository;
    private readonly IMapper<Vat, VatDTO> vatMapper;

    public TipSettingsToTipDTOMapper(IMapper<Vat, VatDTO> vatMapper, IVatRepository vatRepository) {
        this.vatMapper = vatMapper;
        this.vatRepository = vatRepository;
    }

    public TipDTO Map(FixedTipSettings source)
    {
        // TipRate is held as a fraction and exposed as a percentage, for example 0.1 becomes 10.
        // Disabled VATs are filtered out of ExistingTaxes but may still be the current TipTax.
        return new()
        {
            TipPercentage = source.TipRate * 100,
            ApplyTo = source.ApplyTo,
            TipTax = vatMapper.Map(source.TipVat),
            IgnoreTicketDiscounts = source.IgnoreTicketDiscounts,
            ExistingTaxes = vatRepository.FindAll().Where(v => v.Enabled).Select(v => vatMapper.Map(v)).ToArray(),
            ExistingTicketType = CALVILIO.Common.System.EnumEx.GetValues(typeof(TicketType)).Cast<TicketType>().ToArray()
        };
    }
}
