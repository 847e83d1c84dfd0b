/*
 * Re-resolves the VAT of each ticket line after a price list translation is applied. The VAT list
 * is loaded once per event. Every translated line gets a resolver that maps a sale format id to a
 * VAT: the price list's own VAT id takes precedence, and the sale format's default VAT id is the
 * fallback. With neither, the line receives an empty value.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Ordering;
using System.Linq;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class SpecificVatListener 
        : IDomainEventListener<PriceListTranslationAppliedEvent>
    {
        private readonly IVatRepository vatRepository;
        private readonly ISaleFormatRepository saleFormatRepository;

        public SpecificVatListener(IVatRepository vatRepository, ISaleFormatRepository saleFormatRepository)
        {
            this.vatRepository = vatRepository;
            this.saleFormatRepository = saleFormatRepository;
        }
        
        public void Notify(PriceListTranslationAppliedEvent args)
        {
            IList<Vat> vats = vatRepository.FindAll();
            foreach (TicketLine ticketLine in args.TranslatedLines)
            {
                ticketLine.UpdateVat(saleFormatId =>
                {
                    var maybeVatId = args.PriceList.GetVatId(saleFormatId);
                    if (maybeVatId.HasValue)
                        return GetVat(vats, maybeVatId.Value, saleFormatId);
                    var maybeDefaultVatId = this.saleFormatRepository.GetDefaultVatId(saleFormatId);
                    if (maybeDefaultVatId.HasValue)
                        return GetVat(vats, maybeDefaultVatId.Value, saleFormatId);
                    return Maybe<Vat>.Empty;
                });
            }
        }

        /// <summary>
        /// Throws a DomainException naming both ids when the VAT id is missing from the loaded list
        /// or the VAT is disabled. SingleOrDefault also throws if two VATs share the id.
        /// </summary>
        private static Vat GetVat(IEnumerable<Vat> vats, int specificVatId, int saleFormatId)
        {
            Vat vat = vats.SingleOrDefault(x => x.Id== specificVatId);
            if (vat == null || !vat.Enabled)
                throw new DomainException("No se puede completar la operación porque el formato con Id {0} está asociado al impuesto con Id {1} que no está habilitado".F(saleFormatId, specificVatId));
            return vat;
        }        
    }
}
