/*
 * Turns one 44-character Dibal ticket line into a ScaleSaleItem. The code at the start of the line
 * is used to find the matching base sale format, and settings and the product's selling mode
 * decide how the quantity is scaled.
 */
using System;
using System.Globalization;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.Server.ScaleSystem.Impl
{
    public class DibalScaleSaleItemParser : IScaleSaleItemParser
    {
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public DibalScaleSaleItemParser(ISaleFormatRepository saleFormatRepository, 
                                        IWorkplaceRepository workplaceRepository,
                                        IObjectPersister<ServerSettings> settingsStore)
        {
            this.saleFormatRepository = saleFormatRepository;
            this.workplaceRepository = workplaceRepository;
            this.settingsStore = settingsStore;
        }

        /// <summary>
        /// Lines of any other length return null, though the settings are loaded before this check.
        /// The layout is: code 0–5, sign 6, quantity 7–11, unit price 12–16, date 23–32
        /// (ddMMyyHHmm), user 33–37, scale 38–39 and ticket 40–43. A non-numeric quantity or a bad
        /// date throws.
        /// </summary>
        public ScaleSaleItem Parse(string ticketLine)
        {
            var settings = settingsStore.Load();
            if (ticketLine.Length != 44)
                return null;

            // The lookup tries the full six characters, then the last four, then the last five.
            // For example, "012345" tries "012345", then "2345", then "12345", and the first match
            // wins.
            var totalCode = ticketLine.Substring(0, 6);
            var regularCode = totalCode.Substring(2);
            var withoutOperationCode = totalCode.Substring(1);
            var saleFormat = (saleFormatRepository.FindBaseFormatByPriceLookUpCode(totalCode) ??
                              saleFormatRepository.FindBaseFormatByPriceLookUpCode(regularCode) ??
                              saleFormatRepository.FindBaseFormatByPriceLookUpCode(withoutOperationCode)).ToMaybe();

            // The five quantity digits are read as thousandths, so "01500" gives 1.5. For a
            // unit-sold product, when the PC-scale setting is off, this is multiplied back by
            // 1000: "00003" gives 3 units.
            decimal quantity = decimal.Parse(ticketLine.Substring(7, 5), CultureInfo.InvariantCulture)/1000m;
            saleFormat.Apply(f =>
            {
                if (!f.Product.IsSoldByWeight && !settings.ScaleSystemDibalUsePCScale)
                {
                    quantity *= 1000m;
                }
            });


            // A "0" sign character keeps the quantity positive, and any other character negates
            // it. Without a matching format, the PLU falls back to the raw six-character code and
            // the name falls back to an empty string.
            return new ScaleSaleItem
            {
                PLU = saleFormat.Convert(x => x.Product.PriceLookUpCode).GetValueOr(totalCode),
                Quantity = ticketLine.Substring(6, 1) == "0" ? quantity : decimal.MinusOne*quantity,
                UnitPrice = Barcode.GetPriceFromString(ticketLine.Substring(12, 5)),
                CreationDate = DateTime.ParseExact(ticketLine.Substring(23, 10), "ddMMyyHHmm", CultureInfo.InvariantCulture),
                User = ticketLine.Substring(33, 5),
                Scale = ticketLine.Substring(38, 2),
                Ticket = ticketLine.Substring(40, 4),
                SaleFormatName = saleFormat.Convert(x => x.Name).GetValueOr(""),
                Workplace = workplaceRepository.Get()
            };
        }
    }
}
