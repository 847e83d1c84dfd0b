/*
 * Flattens an inventory DTO into report-ready properties: warehouse details, the document's date,
 * reason and id, and one row for each inventory line. Every setter is private, so Create is the
 * only way to fill an instance.
 */
using System;
using System.Linq;
using System.Text;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Reports
{
    public class InventoryDocumentReport
    {
        public InventoryDocumentLineReport[] Items { get; private set; }
        public string WarehouseFiscalName { get; private set; }
        public string WarehouseCif { get; private set; }
        public string WarehouseStreet { get; private set; }
        public string WarehouseCity { get; private set; }
        public string WarehouseZipCode { get; private set; }
        public DateTime Date { get; private set; }
        public string Reason { get; private set; }
        public int Id { get; private set; }

        public static InventoryDocumentReport Create(InventoryForEditionDTO inventory)
        {
            return new InventoryDocumentReport
                       {
                           WarehouseFiscalName = string.IsNullOrEmpty(inventory.Warehouse.FiscalName) ? inventory.Warehouse.Name : inventory.Warehouse.FiscalName,
                           WarehouseCif = inventory.Warehouse.Cif,
                           WarehouseStreet = inventory.Warehouse.Street,
                           WarehouseCity = inventory.Warehouse.City,
                           WarehouseZipCode = inventory.Warehouse.ZipCode,
                           Date = inventory.Date,
                           Reason = inventory.Reason,
                           Id = inventory.Id,
                           Items = inventory.Lines.Select(x => new InventoryDocumentLineReport
                                                                   {
                                                                       ActualStockInSaleUnit = x.ActualStockInSaleUnit,
                                                                       ExpectedStockInSaleUnit = x.ExpectedStockInSaleUnit,
                                                                       Product = GetProductDescription(x.Product),
                                                                       TotalCostPrice = x.TotalCostPrice
                                                                   }).ToArray()
                       };
        }

        /// <summary>
        /// Returns the product name and adds an indented second line, size first and then color,
        /// when either id is non-zero. Example: name "Shirt", size id 3 named "M" and color id 0
        /// give "Shirt", then CRLF, then four spaces, then "M / " followed by the color's name,
        /// which may be empty.
        /// </summary>
        private static string GetProductDescription(StockedProductDTO product)
        {
            var l = new StringBuilder(product.Name);
            if(product.Color.Id != 0 || product.Size.Id != 0)
                l.AppendFormat("\r\n    {0} / {1}", product.Size.Name, product.Color.Name);
            return l.ToString();
        }
    }
}
