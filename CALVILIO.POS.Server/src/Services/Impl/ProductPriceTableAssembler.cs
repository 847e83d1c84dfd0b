/*
 * Converts between sale-format price DTOs and a DataTable laid out like an Excel sheet: three
 * fixed columns (sale format id, name, family), then a block of price columns for each sale
 * center, two wide or three wide when the sale formats module is enabled. CreatePriceTable builds
 * that table from the DTOs. UpdatePricesFromTable reads an edited table back: it matches each row
 * to an existing DTO by sale format id, checks the row's column count, and overwrites that DTO's
 * prices in place. Both directions compute column positions from the price index and the same
 * per-center width, so they must agree on the enabled flag and on price order.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProductPriceTableAssembler : IProductPriceTableAssembler
    {
        /// <summary>
        /// Turns a zero-based table row index into the row number shown in error messages, e.g.
        /// table row 0 is reported as row 2.
        /// </summary>
        private const int EXCEL_ROW_OFFSET = 2;
        /// <summary>
        /// This count is also the index of the first price column.
        /// </summary>
        private const int TOTAL_COLUMNS_EXCEPT_PRICES = 3; // sale format Id, sale format name and family

        public string TableName => Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_TABLE_NAME);

        /// <summary>
        /// The DTOs in the array are the caller's own objects, so the caller sees the updated
        /// prices after this returns.
        /// </summary>
        public void UpdatePrices(DataTable table, System.Collections.Generic.IEnumerable<ProductPriceForEditionDTO> prices, bool saleFormatsModuleIsEnabled)
        {
            UpdatePricesFromTable(table, prices.ToArray(), saleFormatsModuleIsEnabled);
        }

        public static void UpdatePricesFromTable(
            DataTable table,
            ProductPriceForEditionDTO[] existingSaleFormats,
            bool saleFormatsModuleIsEnabled)
        {
            // A row without a sale format id is skipped. A row whose id has no matching DTO stops
            // the whole loop, while DTOs from earlier rows keep the prices already written to
            // them.
            for (var i = 0; i < table.Rows.Count; i++)
            {
                var row = table.Rows[i];

                // Some rows might be completely empty so we have to skip them.
                var saleFormatId = GetSaleFormatIdFromRow(row);
                if (saleFormatId != null)
                {
                    // If two sheet rows carry the same id, the later row overwrites the prices set
                    // by the earlier one.
                    var saleFormat = existingSaleFormats.FirstOrDefault(x => x.SaleFormatId == saleFormatId);
                    if (saleFormat == null)
                    {
                        // The message gives the sheet row number and the value in the first
                        // column, which is the id column.
                        throw new ExcelIntegrationException(
                            Localize.Text(Msg.MSG_CANNOT_FIND_IN_DB_PRODUCT_FROM_EXCEL, TableRowIndexToExcelRowIndex(i), row[0]));
                    }

                    // The width check runs before any price is read, so a sheet with a different
                    // number of sale centers is rejected instead of filling the wrong price slots.
                    AssertSaleCentersAreValid(row, i, saleFormat, saleFormatsModuleIsEnabled);
                    SetPricesFromRow(row, i, saleFormat, saleFormatsModuleIsEnabled);
                }
            }
        }

        private static void SetPricesFromRow(DataRow row, int tableRowIndex, ProductPriceForEditionDTO saleFormat, bool saleFormatsModuleIsEnabled)
        {
            // Any conversion failure, such as non-numeric text in a price cell, is rethrown with
            // the sheet row number. Prices of sale centers before the failing one in this row stay
            // assigned.
            try
            {
                for (var j = 0; j < saleFormat.Prices.Length; j++)
                {
                    saleFormat.Prices[j].MainPrice = GetMainPrice(row, j, saleFormatsModuleIsEnabled);
                    saleFormat.Prices[j].AddinPrice = GetAddinPrice(row, j, saleFormatsModuleIsEnabled);
                    // When the module is disabled, MenuItemPrice is left unchanged because the
                    // sheet has no column for it.
                    if (saleFormatsModuleIsEnabled)
                    {
                        saleFormat.Prices[j].MenuItemPrice = GetMenuItemPrice(row, j, saleFormatsModuleIsEnabled);
                    }
                }
            }
            catch (Exception e)
            {
                throw new ExcelIntegrationException(
                    Localize.Text(Msg.MSG_CANNOT_READ_PRODUCT_PRICES_FROM_EXCEL, TableRowIndexToExcelRowIndex(tableRowIndex)), e);
            }
        }

        private static int TableRowIndexToExcelRowIndex(int tableRowIndex)
        {
            return tableRowIndex + EXCEL_ROW_OFFSET;
        }

        private static void AssertSaleCentersAreValid(DataRow row, int tableRowIndex, ProductPriceForEditionDTO saleFormat, bool saleFormatsModuleIsEnabled)
        {
            // With 4 sale centers the expected width is 4*3+3 = 15 columns when the module is
            // enabled, or 4*2+3 = 11 when it is disabled.
            var totalNumberOfColumns = saleFormat.Prices.Length * GetNumberOfColumnsPerSaleCenter(saleFormatsModuleIsEnabled) + TOTAL_COLUMNS_EXCEPT_PRICES;
            if (row.ItemArray.Length != totalNumberOfColumns)
            {
                throw new ExcelIntegrationException(Localize.Text(Msg.MSG_CANNOT_READ_SALE_CENTERS_FROM_EXCEL, TableRowIndexToExcelRowIndex(tableRowIndex)));
            }
        }

        private static int? GetSaleFormatIdFromRow(DataRow row)
        {
            // The id column is found by its localized header, so the table must use the same
            // header text that CreatePriceTable wrote. An empty cell yields null, which makes the
            // caller skip the row.
            return row[Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_SALE_FORMAT_ID_CLM)] == DBNull.Value
                ? null
                : Convert.ToInt32(row[Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_SALE_FORMAT_ID_CLM)]);
        }

        private static int GetNumberOfColumnsPerSaleCenter(bool saleFormatsModuleIsEnabled)
        {
            return saleFormatsModuleIsEnabled ? 3 : 2;  // Two or three columns for each sale center, depending on whether the sale formats module is disabled.
        }

        /// <summary>
        /// For example, with the module enabled, price index 2 maps to column 3+3*2 = 9 for the
        /// main price, 10 for the add-in price and 11 for the menu-item price. With the module
        /// disabled it maps to 7 and 8.
        /// </summary>
        private static int MainPriceIndexToColumnIndex(int priceDtoIndex, bool saleFormatsModuleIsEnabled)
        {
            return TOTAL_COLUMNS_EXCEPT_PRICES + GetNumberOfColumnsPerSaleCenter(saleFormatsModuleIsEnabled) * priceDtoIndex;
        }

        private static int AddinPriceIndexToColumnIndex(int priceDtoIndex, bool saleFormatsModuleIsEnabled)
        {
            return TOTAL_COLUMNS_EXCEPT_PRICES + GetNumberOfColumnsPerSaleCenter(saleFormatsModuleIsEnabled) * priceDtoIndex + 1;
        }

        private static int MenuItemPriceIndexToColumnIndex(int priceDtoIndex, bool saleFormatsModuleIsEnabled)
        {
            return TOTAL_COLUMNS_EXCEPT_PRICES + GetNumberOfColumnsPerSaleCenter(saleFormatsModuleIsEnabled) * priceDtoIndex + 2;
        }
        private static decimal? GetMainPrice(DataRow row, int priceDtoIndex, bool saleFormatsModuleIsEnabled)
        {
            return GetPrice(row[MainPriceIndexToColumnIndex(priceDtoIndex, saleFormatsModuleIsEnabled)]);
        }

        private static decimal? GetAddinPrice(DataRow row, int priceDtoIndex, bool saleFormatsModuleIsEnabled)
        {
            return GetPrice(row[AddinPriceIndexToColumnIndex(priceDtoIndex, saleFormatsModuleIsEnabled)]);
        }

        private static decimal? GetMenuItemPrice(DataRow row, int priceDtoIndex, bool saleFormatsModuleIsEnabled)
        {
            return GetPrice(row[MenuItemPriceIndexToColumnIndex(priceDtoIndex, saleFormatsModuleIsEnabled)]);
        }

        private static decimal? GetPrice(object value)
        {
            // An empty cell gives a null price. Any other value is converted to decimal and
            // rounded to two decimals.
            return value == DBNull.Value ? null : (decimal?)CALVILIO.POS.Common.Ordering.Math.Round(Convert.ToDecimal(value), 2);
        }

        public DataTable CreatePriceTable(System.Collections.Generic.IEnumerable<ProductPriceForEditionDTO> prices, bool saleFormatsModuleIsEnabled)
        {
            // The fixed columns are non-nullable and have localized headers that
            // UpdatePricesFromTable later looks up by name.
            var table = new DataTable(TableName);
            table.Columns.Add(Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_SALE_FORMAT_ID_CLM), typeof(int)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_SALE_FORMAT_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_FAMILY_CLM), typeof(string)).AllowDBNull = false;
            
            var pricesArray = prices.ToArray();
            // With no DTOs the table has only the three fixed columns and no rows.
            if (pricesArray.Length == 0)
            {
                return table;
            }

            // Header for sale centers
            foreach (var price in pricesArray[0].Prices)
            {
                // Price columns accept nulls because a sale center may have no price set.
                table.Columns.Add(Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_MAIN_PRICE_CLM, price.PriceListName), typeof(decimal)).AllowDBNull = true;
                table.Columns.Add(Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_ADDIN_PRICE_CLM, price.PriceListName), typeof(decimal)).AllowDBNull = true;
                if (saleFormatsModuleIsEnabled)
                {
                    table.Columns.Add(Localize.Text(Msg.MSG_PRODUCT_TABLE_ASSEMBLER_MENUITEM_PRICE_CLM, price.PriceListName), typeof(decimal)).AllowDBNull = true;
                }
            }

            // Fill data table
            foreach (var dto in pricesArray)
            {
                // Values are added in the same order as the columns, which is the order the
                // column-index helpers rely on when reading the table back.
                var row = new System.Collections.Generic.List<object> {dto.SaleFormatId, dto.SaleFormatName, dto.Family};
                foreach (var price in dto.Prices)
                {
                    row.Add(price.MainPrice);
                    row.Add(price.AddinPrice);
                    if (saleFormatsModuleIsEnabled)
                    {
                        row.Add(price.MenuItemPrice);
                    }
                }
                
                table.Rows.Add(row.ToArray());
            }

            return table;
        }
    }
}
