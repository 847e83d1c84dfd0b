/*
 * Models a stock-holding product with a base stock unit, an optional linked stock product and lot
 * settings. It also keeps five printable label lines, stored as one CRLF-joined string.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Warehouse;
using System.Linq;

namespace CALVILIO.POS.Domain.Catalogue;

public class Product : ProductBase
{
    private UnitOfMeasurement stockUnit;
    private Product stockProduct;
    private string labelLines;

    public Product() : this("")
    {
    }

    public Product(string name) : base(name)
    {
        labelLines = string.Empty;
        stockUnit = null;
        stockProduct = null;
    }

    /// <summary>
    /// Starts out null from the constructor, but once set it can only be replaced by a non-null
    /// base unit.
    /// </summary>
    public virtual UnitOfMeasurement StockUnit
    {
        get => stockUnit;
        set
        {
            Check.Require(value != null && value.IsBase, "La unidad de almacenaje debe ser base");
            stockUnit = value;
        }
    }

    public virtual Product StockProduct
    {
        get => stockProduct;
        set => stockProduct = value;
    }

    public virtual bool HasLotControl { get; set; }
    public virtual bool HasLotControlOnSale { get; set; }
    public virtual bool GenerateAutomaticLot { get; set; }
    public virtual bool AutomaticLotNeverExpire { get; set; }
    public virtual int AutomaticLotExpirationInDays { get; set; }
    
    public virtual bool AllowCustomNoteInDigitalMenu { get; set; }

    public virtual bool AdjustIngredientsOnSale { get; set; }

    /// <summary>
    /// Built anew from the stored string through ProductLabelLinesFactory on every read.
    /// </summary>
    public virtual string[] LabelLines => ProductLabelLinesFactory.Create(labelLines);

    public virtual void SetLabelLines(string[] lines)
    {
        // Exactly five lines are required; blank strings are allowed, null entries are not.
        Check.Require(lines.Length == 5, "Como mucho sólo pueden existir 5 líneas de texto para las etiquetas");
        Check.Require(lines.All(x => x != null), "Ninguna línea de etiqueta puede ser nula");

        // Each line is trimmed and the five are joined with CRLF. For example, ["A ", " B", "",
        // "", ""] is stored as "A\r\nB\r\n\r\n\r\n".
        labelLines = string.Join(
            "\r\n",
            lines[0].Trim(), lines[1].Trim(), lines[2].Trim(), lines[3].Trim(), lines[4].Trim()
        );
    }

    public override bool IsMenu => false;

    public override string ToString()
    {
        return $"Producto/{Id}: {Name}";
    }
}
