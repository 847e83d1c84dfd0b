/*
 * Turns one fixed-width ticket line into a ScaleSaleItem by slicing fixed character positions. It
 * looks up the base sale format name by PLU and attaches the current workplace.
 */
using System;
using System.Globalization;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Server.ScaleSystem.Impl {
    public class EpelsaScaleSaleItemParser : IScaleSaleItemParser {
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IWorkplaceRepository workplaceRepository;

        public EpelsaScaleSaleItemParser(ISaleFormatRepository saleFormatRepository, IWorkplaceRepository workplaceRepository) {
            this.saleFormatRepository = saleFormatRepository;
            this.workplaceRepository = workplaceRepository;
        }

        public ScaleSaleItem Parse(string ticketLine) {
            // The date field ends at position 86 (74 + 12), so any shorter line yields null
            // instead of an out-of-range substring.
            if (ticketLine.Length < 86) {
                return null;
            }
            //omitir lineas de pesaje
            if (ticketLine[71] == 'S') {
                return null;
            }
            // The sign sits at position 69 apart from the unsigned quantity at 54–60, and it is
            // applied after parsing.
            bool negative = ticketLine[69] == '-';
            string plu = ticketLine.Substring(34, 4);
            // Parsed with the invariant culture, so the field must use '.' as its decimal
            // separator; decimal.Parse throws on non-numeric content.
            decimal quantity = decimal.Parse(ticketLine.Substring(54, 7), CultureInfo.InvariantCulture);
            ScaleSaleItem saleInfo = new ScaleSaleItem {
                /*04 Asm*/
                Ticket = ticketLine.Substring(0, 4),
                /*02 Bal*/
                Scale = ticketLine.Substring(9, 2),
                /*04 Operador*/
                User = ticketLine.Substring(11, 4),
                /*04 PLU*/
                PLU = plu,
                /*07 CantDecimal*/
                Quantity = negative ? -quantity : quantity,
                /*08 PUnit*/
                UnitPrice = Barcode.GetPriceFromString(ticketLine.Substring(46, 8)),
                /*12 FechaHora*/
                CreationDate = DateTime.ParseExact(ticketLine.Substring(74, 12), "ddMMyyyyHHmm", CultureInfo.InvariantCulture),

                SaleFormatName = this.saleFormatRepository.FindBaseFormatByPriceLookUpCode(plu).ToMaybe().Convert(x => x.Name).GetValueOr(""),
                Workplace = this.workplaceRepository.Get()
            };
            return saleInfo;
        }

    }
}
