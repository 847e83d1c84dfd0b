/*
 * Maps an applied service charge into the DTO used to edit it. The stored rate becomes a
 * percentage, the charge's VAT is resolved through the repository, and the enabled VAT rates and
 * every TicketType value are attached as choices.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Common.System;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class AppliedServiceChargeToServiceChargeDTOMapper : IMapper<AppliedServiceCharge, ServiceChargeDTO>
    {
        private readonly IVatRepository vatRepository;
        private readonly IMapper<Vat, VatDTO> vatMapper;

        public AppliedServiceChargeToServiceChargeDTOMapper(IMapper<Vat, VatDTO> vatMapper, IVatRepository vatRepository)
        {
            this.vatMapper = vatMapper;
            this.vatRepository = vatRepository;
        }

        public ServiceChargeDTO Map(AppliedServiceCharge source)
        {
            var vat = vatRepository.FindById(source.VatId);
            // Rate is held as a fraction, so a Rate of 0.1 becomes Percentage 10. The VAT
            // repository is read twice per call: once for the charge's own VAT and once for the
            // full list, which is then filtered to enabled entries.
            return new ServiceChargeDTO
            {                
                Percentage = source.Rate * 100,
                ApplyTo = source.ApplyTo,
                Vat = vatMapper.Map(vat),
                IgnoreTicketDiscounts = source.IgnoreTicketDiscounts,
                ExistingTaxes = vatRepository.FindAll().Where(v => v.Enabled).Select(v => vatMapper.Map(v)).ToArray(),
                ExistingTicketType = EnumEx.GetValues(typeof(TicketType)).Cast<TicketType>().ToArray(),
            };
        }
    }
}
