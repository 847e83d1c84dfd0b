/*
 * Builds a per-entity digest of a configuration DataSet. Create asks Summarize for one
 * EntitySummaryDTO per table in a fixed list, then orders the summaries by localized name. Each
 * summary holds that name and one text line per row that is not deleted. Rows are formatted by
 * default as Id / Name. FormatCoupon and FormatPriceListSchedule instead resolve foreign keys
 * against other tables of the row's own DataSet, which Summarize passes to every formatter.
 */
using CALVILIO.POS.Bus.Hub.DTOs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Common.Extensions;
using Doc = CALVILIO.POS.Common.Localization.Res.Doc;

namespace CALVILIO.POS.Server.Hub.Impl;

public class DataSummaryFactory : IDataSummaryFactory
{
    public EntitySummaryDTO[] Create(DataSet ds)
    {
        // Sorting by the localized Name makes the output order follow the current language, not
        // the order listed here. Only enabled VAT rows are kept, and predefined notes and
        // cancellation reasons show Text instead of Name.
        return new EntitySummaryDTO[]
        {
            Summarize(ds.GetRows("Warehouse"), Doc.DATA_WAREHOUSES),
            Summarize(ds.GetRows("Serie"), Doc.DATA_SERIES),
            Summarize(ds.GetRows("PrintTemplate"), Doc.DATA_PRINT_TEMPLATES),
            Summarize(ds.GetRows("PosGroup"), Doc.DATA_POS_GROUPS),
            Summarize(ds.GetRows("Pos"), Doc.DATA_POS),
            Summarize(ds.GetRows("DisplayProfile"), Doc.DATA_DISPLAY_PROFILES),
            Summarize(ds.GetRows("User"), Doc.DATA_USERS),
            Summarize(ds.GetRows("Vat").Where(r => r.GetBool("Enabled")), Doc.DATA_VATS),
            Summarize(ds.GetRows("PriceList"), Doc.DATA_PRICE_LISTS),
            Summarize(ds.GetRows("PriceListSchedule"), Doc.DATA_PRICE_LIST_SCHEDULES, FormatPriceListSchedule),
            Summarize(ds.GetRows("SaleCenter"), Doc.DATA_SALE_CENTERS),
            Summarize(ds.GetRows("Map"), Doc.DATA_MAPS),
            Summarize(ds.GetRows("Offer"), Doc.DATA_OFFERS),
            Summarize(ds.GetRows("NamedDiscount"), Doc.DATA_NAMES_DISCOUNT),
            Summarize(ds.GetRows("MajorGroup"), Doc.DATA_MAJOR_GROUPS),
            Summarize(ds.GetRows("Family"), Doc.DATA_FAMILIES),
            Summarize(ds.GetRows("Category"), Doc.DATA_CATEGORIES),
            Summarize(ds.GetRows("Product"), Doc.DATA_PRODUCTS),
            Summarize(ds.GetRows("CouponSettings"), Doc.DATA_COUPON_SALE_FORMATS, FormatCoupon),
            Summarize(ds.GetRows("PredefinedNote"), Doc.DATA_PREDEFINED_NOTES, (row, _) => "{0} / {1}".F(row["Id"], row["Text"])),
            Summarize(ds.GetRows("LineCancellationReason"), Doc.DATA_LINE_CANCELLATION_REASON, (row, _) => "{0} / {1}".F(row["Id"], row["Text"])),
            Summarize(ds.GetRows("PreparationType"), Doc.DATA_PREPARATION_TYPES),
            Summarize(ds.GetRows("PreparationOrder"), Doc.DATA_PREPARATION_ORDERS),
            Summarize(ds.GetRows("KitchenDisplay"), Doc.DATA_KITCHEN_DISPLAYS)
        }
        .OrderBy(x => x.Name)
        .ToArray();
    }
    
    /// <summary>
    /// Shows the coupon's sale format as its id and name, so SaleFormatId 4 with name Bar gives 4 /
    /// Bar. Single throws when the SaleFormat table has no row or several rows with that id, and
    /// Summarize turns that into an error line for this row.
    /// </summary>
    private string FormatCoupon(DataRow row, DataSet ds)
    {
        var saleFormatId = row.GetInt("SaleFormatId");
        var saleFormat = ds.GetRows("SaleFormat").Single(x => x.GetInt("Id") == saleFormatId).GetString("Name");
        return "{0} / {1}".F(saleFormatId, saleFormat);
    }
    
    /// <summary>
    /// Resolves both keys of a schedule row, so SaleCenterId 2 and PriceListId 7 give 2 / Centre -
    /// 7 / Summer, using the names found in the SaleCenter and PriceList tables. A missing or
    /// duplicated referenced row makes Single throw, which is handled as in FormatCoupon.
    /// </summary>
    private string FormatPriceListSchedule(DataRow row, DataSet ds)
    {
        var saleCenterId = row.GetInt("SaleCenterId");
        var priceListId = row.GetInt("PriceListId");
        var saleCenter = ds.GetRows("SaleCenter").Single(x => x.GetInt("Id") == saleCenterId).GetString("Name");
        var priceList = ds.GetRows("PriceList").Single(x => x.GetInt("Id") == priceListId).GetString("Name");
        return "{0} / {1} - {2} / {3}".F(saleCenterId, saleCenter, priceListId, priceList);
    }

    private static EntitySummaryDTO Summarize(IEnumerable<DataRow> rows, LocalizableString name, Func<DataRow, DataSet, string> formatRow = null)
    {
        Func<DataRow, DataSet, string> defaultFormat = (row, ds) => "{0} / {1}".F(row["Id"], row["Name"]);
        Func<DataRow, DataSet, string> formatter = (row, ds) =>
        {
            // An exception from any formatter becomes a localized error line naming the entity.
            // This includes a missing Id or Name column under the default format, so one bad row
            // does not abort Create.
            try
            {
                return (formatRow ?? defaultFormat).Invoke(row, ds);
            }
            catch (Exception e)
            {
                return Res.Msg.MSG_ERROR_FORMATTING_ENTITY.Text(name.Text(), e.Message);
            }
        };
        // A row counts as deleted only when its table has a DeletionDate column and the value is
        // not DBNull. Tables without that column keep every row.
        Func<DataRow, bool> isDeleted = (row) => row.HasColumn("DeletionDate") && !(row["DeletionDate"] == DBNull.Value);
        return new EntitySummaryDTO
        {
            Name = name.Text(),
            Items = rows.Where(r => !isDeleted(r)).Select(r => formatter(r, r.Table.DataSet)).ToArray()
        };
    }
}
