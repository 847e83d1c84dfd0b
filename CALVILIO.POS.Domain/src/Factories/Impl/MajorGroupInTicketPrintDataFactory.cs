/*
 * Builds one print-data entry per major group from a ticket's printable lines. Each line and each
 * of its add-ins becomes an entry with a sale format, size, color, quantity and amount. Each entry
 * is matched against the print details to find its major group; when none matches, it goes to
 * group 0, the "other" bucket. Groups that end up empty are dropped. The rest are sorted by name
 * and get a count of the ticket's distinct sale formats in that group.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing.Data;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Factories.Impl {
    /// <summary>
    /// Crea de un conjunto de lineas de recibo la lista de datos de impresion para cada grupo mayor
    /// </summary>
    public class MajorGroupInTicketPrintDataFactory : IMajorGroupInTicketPrintDataFactory {

        public IEnumerable<MajorGroupInTicketPrintData> CreateFor(IEnumerable<TicketLine> lines, IEnumerable<SaleFormatPrintDetail> printDetails) {
            var validLines = lines.Where(x => x.ShouldBePrinted()).ToArray();
            // Add-ins take their parent line's quantity and discount rate but not its cash
            // discount. For example, quantity 2, price 5, rate 0.1 and cash discount 1 give 2 × 5
            // × 0.9 − 1 = 8 for the line.
            var detailsOfProductsInTicket = validLines.Select(x =>
                                            new {
                                                x.Product.SaleFormatId,
                                                SizeId = x.Product.Size.Id,
                                                ColorId = x.Product.Color.Id,
                                                Quantity = x.Quantity,
                                                Amount = Math.Mult(new[] { x.Quantity, x.Product.Price, (1 - x.DiscountRate) }, 2) - x.CashDiscount
                                            })
                                            .Concat(validLines.SelectMany(line => line.Addins.Select(addin => new {
                                                    addin.SaleFormatId,
                                                    SizeId = addin.Size.Id,
                                                    ColorId = addin.Color.Id,
                                                    Quantity = line.Quantity,
                                                    Amount = Math.Mult(new[] { line.Quantity, addin.Price, (1 - line.DiscountRate) }, 2)
                                                })))
                                            .ToArray();

            // Group 0 is seeded first so unmatched products always have a bucket. A print detail
            // with major group 0 replaces its name. Seeding every group means the lookup below
            // never misses a key.
            var groups = new Dictionary<int, MajorGroupInTicketPrintData> { { 0, new MajorGroupInTicketPrintData(Localize.Text(Msg.MSG_OTHER_MAJOR_GROUP), 0, decimal.Zero, decimal.Zero) }};
            foreach (var detail in printDetails)
                groups[detail.MajorGroupId] = new MajorGroupInTicketPrintData(detail.MajorGroupName, 0, decimal.Zero, decimal.Zero);

            foreach (var product in detailsOfProductsInTicket) {
                int groupId = printDetails.GetById(product.SaleFormatId, product.SizeId, product.ColorId).Convert(x => x.MajorGroupId).GetValueOr(0);
                var grp = groups[groupId];
                groups[groupId] = new MajorGroupInTicketPrintData(grp.Name, 0, grp.Quantity + product.Quantity, grp.TotalAmount + product.Amount);
            }

            var saleFormatIds = detailsOfProductsInTicket.Select(x => x.SaleFormatId).Distinct().ToArray();
            // A group is dropped only when both its quantity and its amount are zero.
            return groups.Where(x => x.Value.TotalAmount != decimal.Zero || x.Value.Quantity != decimal.Zero)
                .OrderBy(x => x.Value.Name)
                .Select(x => new MajorGroupInTicketPrintData(x.Value.Name, CountProductsOfGroup(x.Key, saleFormatIds, printDetails), x.Value.Quantity, x.Value.TotalAmount));
        }

        /// <summary>
        /// Matches by sale format id alone. For a group with no print detail, such as the default
        /// group 0, it counts the ticket's sale formats that appear in no detail.
        /// </summary>
        private int CountProductsOfGroup(int groupId, int[] allProductIds, IEnumerable<SaleFormatPrintDetail> productsInGroups) {
            return productsInGroups.Select(x => x.MajorGroupId).Contains(groupId) ?
                    allProductIds.Intersect(productsInGroups.Where(x => x.MajorGroupId == groupId).Select(x => x.SaleFormatId)).Distinct().Count()
                    : allProductIds.Except(productsInGroups.Select(x => x.SaleFormatId)).Distinct().Count();
        }
    }
}
