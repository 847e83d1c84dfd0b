/*
 * Holds one product row for a stock-control search, including its family, barcode and category
 * summaries, PLU, size and color. The full constructor takes size and color as flat columns and
 * builds the nested SizeDTO and ColorDTO from them. The color text is turned into a
 * System.Drawing.Color by ColorTranslator.FromHtml. The parameterless constructor gives zero,
 * empty strings and fresh nested objects, so Size and Color start non-null.
 */
using System.Drawing;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class ProductForStockControlSearchDTO
{
    /// <summary>
    /// Parameter order is barcodeSummary, categorySummary, plu, which differs from the property
    /// order, so positional callers must follow this order.
    /// </summary>
    public ProductForStockControlSearchDTO(int id, string name, string family, string barcodeSummary, string categorySummary, string plu, int sizeId, string sizeName, int sizePriority,
        int colorId, string colorName, string colorValue, int colorPriority)
    {
        this.Id = id;
        this.Name = name;
        this.Family = family;
        this.BarcodeSummary = barcodeSummary;
        this.PLU = plu;
        this.CategorySummary = categorySummary;

        this.Size = new SizeDTO { Id = sizeId, Name = sizeName, Priority = sizePriority };
        // FromHtml accepts HTML color text such as "#FF0000" for red, and malformed text throws,
        // which makes the whole constructor fail for that row.
        this.Color = new ColorDTO { Id = colorId, Name = colorName, Priority = colorPriority, Value = ColorTranslator.FromHtml(colorValue) };
    }

    public ProductForStockControlSearchDTO()
    {
        this.Id = 0;
        this.Name = string.Empty;
        this.Family = string.Empty;
        this.BarcodeSummary = string.Empty;
        this.PLU = string.Empty;
        this.CategorySummary = string.Empty;

        this.Size = new SizeDTO();
        this.Color = new ColorDTO();
    }
    public int Id { get; set; }
    public string Name { get; set; }
    public string Family { get; set; }
    public string BarcodeSummary { get; set; }
    public string PLU { get; set; }
    public string CategorySummary { get; set; }
    public SizeDTO Size { get; set; }
    public ColorDTO Color { get; set; }

}
