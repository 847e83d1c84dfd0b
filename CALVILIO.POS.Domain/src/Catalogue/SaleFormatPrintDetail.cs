/*
 * Carries flat, settable print data for one sale format in one size and color, such as family,
 * codes, texts and group names. GetById finds the single entry matching a format id and a size and
 * color id, wrapped in a Maybe.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class SaleFormatPrintDetail
    {
        public int SaleFormatId { get; set; }
        public string FamilyName { get; set; }
        public string PriceLookUpCode { get; set; }
        public string Barcode { get; set; }
        public int FamilyInvoicePrintOrder { get; set; }
        public string PreparationText { get; set; }
        public string DocumentText { get; set; }
        public int MajorGroupId { get; set; }
        public string MajorGroupName { get; set; }
        public int SizeId { get; set; }
        public string SizeName { get; set; }
        public int ColorId { get; set; }
        public string ColorName { get; set; }
    }

    public static class SaleFormatPrintDetailExtensions
    {
        /// <summary>
        /// Size and color default to 0, so by default only entries with size id 0 and color id 0
        /// match. SingleOrDefault throws if more than one entry matches. With no match it gives
        /// null, which ToMaybe wraps.
        /// </summary>
        public static Maybe<SaleFormatPrintDetail> GetById(this IEnumerable<SaleFormatPrintDetail> details, int saleFormatId, int sizeId = 0, int colorId = 0)
        {
            return details.SingleOrDefault(x => x.SaleFormatId == saleFormatId && x.SizeId == sizeId && x.ColorId == colorId).ToMaybe();
        }
    }
}
