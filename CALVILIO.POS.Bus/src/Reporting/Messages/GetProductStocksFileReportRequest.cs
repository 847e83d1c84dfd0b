/*
 * Request message, marked blocking, for a product stocks report file, filtered by a date range and
 * lists of warehouse, family, supplier and category DTOs, with switches that restrict the output
 * to products in stock or products under minimum stock.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetProductStocksFileReportRequest : AbstractMessage
    {
        /// <summary>
        /// All four filter arrays start empty, never null; both restricting switches and the detail
        /// switch start off, and FileType is PDF.
        /// </summary>
        public GetProductStocksFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            Warehouses = new WarehouseInListDTO[0];
            Families = new FamilyInListDTO[0];
            Suppliers = new SupplierInListDTO[0];
            IncludeOnlyProductsInStock = false;
            IncludeOnlyProductsUnderMinStock = false;
            ShowProductDetails = false;
            FileType = ReportFileType.PDF;
            Categories = new CategoryInListDTO[0];
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }
        /// <summary>
        /// Warehouses, Families, Suppliers and Categories hold whole list DTOs from
        /// SystemManagement rather than int ids.
        /// </summary>
        public WarehouseInListDTO[] Warehouses { get; set; }
        public FamilyInListDTO[] Families { get; set; }
        public SupplierInListDTO[] Suppliers { get; set; }
        public bool IncludeOnlyProductsUnderMinStock { get; set; }
        public bool IncludeOnlyProductsInStock { get; set; }
        public bool ShowProductDetails { get; set; }
        public ReportFileType FileType { get; set; }
        public CategoryInListDTO[] Categories { get; set; }
    }
}
