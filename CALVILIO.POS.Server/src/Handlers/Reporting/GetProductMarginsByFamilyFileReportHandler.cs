/*
 * Answers a product-margins-by-family report request. The report service builds a product sales
 * report for the requested period, POS groups and delivery-note option, and ApplyReportOptions
 * then filters and reorders its Sales rows in memory. Rows are filtered by sold quantity and by
 * the selected families, then sorted by the option whose localized label matches
 * request.SortOrder. The response carries the same DTO the service produced, with only its Sales
 * array replaced.
 */
namespace CALVILIO.POS.Server.Handlers.Reporting;

using Bus.Common.Messages;
using Bus.Reporting.DTOs;
using Bus.Reporting.Messages;
using POS.Common.Extensions;
using POS.Common.Localization;
using POS.Common.Ordering;
using Handlers.Common;
using Server.Services;

using System.Linq;

using Res = POS.Common.Localization.Res;

public class GetProductMarginsByFamilyFileReportHandler : AutoCommitMessageHandler<GetProductMarginsByFamilyReportRequest>
{
    private readonly IReportService service;

    public GetProductMarginsByFamilyFileReportHandler(IReportService service)
    {
        this.service = service;
    }

    /// <summary>
    /// Only the period, POS groups and delivery-note flag go to the service, so the family filter
    /// and the sorting are both applied afterwards to the returned rows.
    /// </summary>
    protected override AbstractMessage Process(GetProductMarginsByFamilyReportRequest request)
    {
        ProductSalesReportDTO source = service.GetProductSalesReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

        return new GetProductMarginsByFamilyReportResponse
        {
            Report = ApplyReportOptions(request, source)
        };
    }

    /// <summary>
    /// Changes the given report and returns that same instance. The steps run in a fixed order:
    /// drop zero-quantity rows, apply the family filter, then run the sort block whose label
    /// matches. Grouping therefore only sees rows that survived the filters.
    /// </summary>
    private ProductSalesReportDTO ApplyReportOptions(GetProductMarginsByFamilyReportRequest request, ProductSalesReportDTO report)
    {
        // The family filter below keeps a row only when its FamilyId appears in
        // request.FamiliesIds, so an empty FamiliesIds gives an empty report.
        ProductSalesDTO[] productMarginsByFamily = report.Sales;

        // Aplicar el filtro Incluir productes sense cap venda.
        if (!request.IncludeNotSoldProducts)
        {
            // Only rows whose quantity is exactly zero are removed; rows with a negative quantity
            // stay.
            productMarginsByFamily = productMarginsByFamily.Where(x => x.ProductQuantity != 0).ToArray();
        }

        // Aplicar el filtro de Familias.
        productMarginsByFamily = productMarginsByFamily.Where(sale => request.FamiliesIds.Any(family => sale.FamilyId == family))
                                                       .ToArray();

        // Aplicar Ordenación
        if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_ALPHABETICAL_ORDER_FILTER))
        {
            // The alphabetical label sorts by family name, then by product name within each
            // family. If SortOrder matches none of the five labels, the rows keep the order the
            // service returned them in.
            productMarginsByFamily = productMarginsByFamily.OrderBy(x => x.FamilyName)
                                                           .ThenBy(x => x.ProductName)
                                                           .ToArray();
        }

        // Aplicar Ordenación
        if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_UDS_FILTER))
        {
            // The units label ranks families by total units, highest first, then ranks products
            // inside each family by their own units. For example, family A with rows of 5 and 3
            // units (total 8) comes before family B with one 6-unit row, giving A5, A3, B6.
            // Families with equal totals keep the order in which they first appear, because
            // GroupBy and OrderByDescending both preserve that order.
            productMarginsByFamily = productMarginsByFamily.GroupBy(x => new { x.FamilyId, x.FamilyName })
                                                           .Select(group => new
                                                           {
                                                               FamilyQuantity = group.Sum(r => r.ProductQuantity),
                                                               Values = group
                                                           })
                                                           .OrderByDescending(x => x.FamilyQuantity)
                                                           .SelectMany(v => v.Values.OrderByDescending(x => x.ProductQuantity))
                                                           .ToArray();
        }

        // Aplicar Ordenación
        if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_AMOUNT_FILTER))
        {
            // The amount label uses the same two-level ranking, with ProductGrossAmount summed per
            // family and then compared per product.
            productMarginsByFamily = productMarginsByFamily.GroupBy(x => new { x.FamilyId, x.FamilyName })
                                                           .Select(group => new
                                                           {
                                                               FamilyGrossAmount = group.Sum(r => r.ProductGrossAmount),
                                                               Values = group
                                                           })
                                                           .OrderByDescending(x => x.FamilyGrossAmount)
                                                           .SelectMany(v => v.Values.OrderByDescending(x => x.ProductGrossAmount))
                                                           .ToArray();
        }

        // Aplicar Ordenación
        if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_PROFIT_FILTER))
        {
            // The profit label ranks by gross minus cost. For example, rows with gross 100 and
            // cost 60 and with gross 50 and cost 20 give a family profit of 40 + 30 = 70, and
            // inside that family the 40 row comes before the 30 row.
            productMarginsByFamily = productMarginsByFamily.GroupBy(x => new { x.FamilyId, x.FamilyName })
                                                           .Select(group => new
                                                           {
                                                               FamilyProfitAmount = group.Sum(r => r.ProductGrossAmount) - group.Sum(r => r.ProductCostAmount),
                                                               Values = group
                                                           })
                                                           .OrderByDescending(x => x.FamilyProfitAmount)
                                                           .SelectMany(v => v.Values.OrderByDescending(x => x.ProductGrossAmount - x.ProductCostAmount))
                                                           .ToArray();
        }

        // Aplicar Ordenación
        if (request.SortOrder == Localize.Text(Res.WA.WA_PRODUCT_MARGINS_BY_FAMILY_REPORT_MARGINS_FILTER))
        {
            // The family value is Math.Margin applied to the family's summed gross and summed
            // cost, not a combination of the per-product margins. The family rank and the product
            // ranks can therefore follow different figures.
            productMarginsByFamily = productMarginsByFamily.GroupBy(x => new { x.FamilyId, x.FamilyName })
                                                           .Select(group => new
                                                           {
                                                               FamilyMargin = Math.Margin(group.Sum(r => r.ProductGrossAmount), group.Sum(r => r.ProductCostAmount)),
                                                               Values = group
                                                           })
                                                           .OrderByDescending(x => x.FamilyMargin)
                                                           .SelectMany(v => v.Values.OrderByDescending(x => Math.Margin(x.ProductGrossAmount, x.ProductCostAmount)))
                                                           .ToArray();
        }


        // Only Sales is replaced; every other field of the service's report passes through
        // unchanged.
        report.Sales = productMarginsByFamily;

        return report;
    }
}
