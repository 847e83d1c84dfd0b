/*
 * Answers a product purchases-and-sales report request. The report service builds rows for the
 * period, with flags choosing incoming delivery notes as the purchase source and whether delivery
 * notes count, and ApplyFilter then narrows those rows in memory. A row must match both the
 * selected families and the selected categories, and can also be required to show some movement.
 * The service's DTO is returned with only its PurchasesAndSales array replaced.
 */
namespace CALVILIO.POS.Server.Handlers.Reporting;

using Bus.Common.Messages;
using Bus.Reporting.DTOs;
using Bus.Reporting.Messages;
using Bus.SystemManagement.DTOs;
using POS.Common.Extensions;
using Handlers.Common;
using Server.Services;

using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;

public class GetProductPurchasesAndSalesReportHandler : AutoCommitMessageHandler<GetProductPurchasesAndSalesReportRequest>
{
    private readonly IReportService service;

    public GetProductPurchasesAndSalesReportHandler(IReportService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(GetProductPurchasesAndSalesReportRequest request)
    {
        ProductPurchasesAndSalesReportDTO report = service.GetPurchasesAndSalesReport(
            request.From, request.To, request.UseIncomingDeliveryNotesAsPurchaseDataOrigin, request.IncludeDeliveryNotes);

        return new GetProductPurchasesAndSalesReportResponse
        {
            Report = ApplyFilter(report, request)
        };
    }

    private ProductPurchasesAndSalesReportDTO ApplyFilter(ProductPurchasesAndSalesReportDTO report, GetProductPurchasesAndSalesReportRequest request)
    {
        // Both Where clauses must pass. The single family id is wrapped with AsArray, so the same
        // group check handles both the family and the category list.
        var purchasesAndSales = report.PurchasesAndSales
                                      .Where(p => IsProductGroupSelected(p.FamilyId.AsArray(), request.Families.Select(x => x.Id).ToArray()))
                                      .Where(p => IsProductGroupSelected(p.CategoryIds, request.Categories.Select(c => c.Id).ToArray()))
                                      .ToArray();

        if (request.IncludeProductsWithPurchasesAndSalesOnly)
        {
            // A row is kept when either its sold or its purchased units are positive, so a row
            // with only purchases or only sales stays.
            purchasesAndSales = purchasesAndSales.Where(x => x.SoldUnits > 0 || x.PurchasedUnits > 0)
                                                 .ToArray();
        }

        report.PurchasesAndSales = purchasesAndSales;

        return report;
    }

    /// <summary>
    /// Selected id 0 matches products that have no group of this kind. With selection [0, 5], a
    /// product with no categories passes, one with [5, 7] passes through the overlap, and one with
    /// [3] fails. Without 0, a product with no groups never passes, and an empty selection rejects
    /// every row.
    /// </summary>
    private static bool IsProductGroupSelected(int[] actualProductGroupIds, int[] selectedProductGroupIds)
    {
        if (selectedProductGroupIds.Contains(0) && actualProductGroupIds.Length == 0)
        {
            return true;
        }

        return actualProductGroupIds.Any(x => x.IsIn(selectedProductGroupIds));
    }
}
