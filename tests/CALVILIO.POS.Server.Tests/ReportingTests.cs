/*
 * Three report tests each start by calling SellTwoApplesAndClose, so the fresh database holds one
 * closed ticket for two apples before any report is asked for. Two tests post report requests
 * through Send and check either the data rows or the leading bytes of the returned file. The third
 * test clears the till's invoice printer through a NHibernate unit of work and then asks for the
 * training-session report. PosGroupsIds reads the group ids straight from the database, and the
 * requests that take them are given every group.
 */
using System;
using System.Linq;
using System.Text;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// Reports over HTTP as the administration asks for them: the data of a report, and the same
    /// report as a file.
    /// </summary>
    public class ReportingTests : ServerOverHttp
    {
        [Fact]
        public void The_invoices_per_month_file_report_comes_back_as_a_pdf()
        {
            // Without this sale the date range below would cover no invoices.
            SellTwoApplesAndClose();

            // From and To are both today, so the range covers only the sale just made.
            var pdf = Send<GetInvoicesPerMonthThroughYearsFileReportResponse>(new GetInvoicesPerMonthThroughYearsFileReportRequest
            {
                From = DateTime.Today, To = DateTime.Today, FileType = ReportFileType.PDF, PosGroupsIds = PosGroupsIds()
            }).Report;

            // "%PDF-" is the signature that every PDF file starts with, so checking the first five
            // bytes is enough to tell the format.
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(pdf, 0, 5));
        }

        [Fact]
        public void The_product_sales_by_sale_center_report_has_the_apples_sold_and_its_file_is_a_pdf()
        {
            SellTwoApplesAndClose();

            var report = Send<GetProductSalesBySaleCenterReportResponse>(new GetProductSalesBySaleCenterReportRequest
            {
                From = DateTime.Today, To = DateTime.Today, PosGroupsIds = PosGroupsIds(), SaleCenterId = saleCenterId
            }).Report;
            // The file request names the sale centre "Tienda", the name LoadShop gives it, while
            // the data request above passes its id.
            var pdf = Send<GetProductSalesBySaleCenterFileReportResponse>(new GetProductSalesBySaleCenterFileReportRequest
            {
                From = DateTime.Today, To = DateTime.Today, FileType = ReportFileType.PDF, PosGroupsIds = PosGroupsIds(), SaleCenterName = "Tienda"
            }).Report;

            // There is one product row because only apples were sold.
            var apples = Assert.Single(report.Sales);
            Assert.Equal("Manzana", apples.ProductName);
            // 2 is the quantity AddApples was given in SellTwoApplesAndClose.
            Assert.Equal(2m, apples.TotalQuantity);
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(pdf, 0, 5));
        }

        [Fact]
        public void The_training_session_report_printed_at_the_till_is_answered_with_its_own_response()
        {
            SellTwoApplesAndClose();
            // A till whose invoices have no printer set prints the report nowhere.
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // Single() depends on LoadShop having saved exactly one till named "Caja".
                UnitOfWork.CurrentSession.QueryOver<Pos>().Where(x => x.Name == "Caja").List().Single().BasicInvoiceOptions.PrinterName = "";
                tx.Commit();
            }

            // Only a non-null answer of the expected response type is checked; the cast inside
            // Send would fail on any other type.
            Assert.NotNull(Send<PrintTrainingSessionReportResponse>(new PrintTrainingSessionReportRequest()));
        }

        /// <summary>
        /// Each row of the query is a single id column, so int.Parse takes the whole row string.
        /// </summary>
        private int[] PosGroupsIds() => Query("select Id from PosGroup").Select(int.Parse).ToArray();
    }
}
