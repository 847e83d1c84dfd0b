/*
 * Request and response messages for a product stock report. Unlike the sales requests, it filters
 * with arrays of whole list DTOs for warehouses, families, suppliers and categories, not integer
 * ids. It also has two switches that narrow the result to products in stock or under minimum
 * stock. Every array starts empty and the response starts with a new report DTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetProductStocksReportRequest : AbstractMessage
{
    public GetProductStocksReportRequest()
    {
        From = DateTime.MinValue;
        To = DateTime.MinValue;
        // Each filter array starts as an empty array, not null, so a new request can be enumerated
        // without a null check.
        Warehouses = new WarehouseInListDTO[] { };
        Families = new FamilyInListDTO[] { };
        Suppliers = new SupplierInListDTO[] { };
        // Both narrowing switches start false, so a default request does not limit products by
        // stock level.
        IncludeOnlyProductsInStock = false;
        IncludeOnlyProductsUnderMinStock = false;
        Categories = new CategoryInListDTO[] { };
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public WarehouseInListDTO[] Warehouses { get; set; }

    public FamilyInListDTO[] Families { get; set; }

    public SupplierInListDTO[] Suppliers { get; set; }

    public bool IncludeOnlyProductsUnderMinStock { get; set; }

    public bool IncludeOnlyProductsInStock { get; set; }

    public CategoryInListDTO[] Categories { get; set; }
}

[TypeScriptMessage]
public class GetProductStocksReportResponse : AbstractMessage
{
    public GetProductStocksReportResponse()
    {
        Report = new ProductStocksReportDTO();
    }

    public ProductStocksReportDTO Report { get; set; }
}
