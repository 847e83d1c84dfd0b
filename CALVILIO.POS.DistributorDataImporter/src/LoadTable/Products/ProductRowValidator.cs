/*
 * Validates product rows, where each row is either a product's base format or an extra format of
 * that product. Some checks treat a row as the base format when its product name equals its format
 * name, while others use IsBaseFormat. Validate runs every check in a fixed order, so one row can
 * produce many messages. Names, format names, barcodes and PLUs seen so far are kept in instance
 * sets that ignore case, so rows must flow through one instance in table order. Most rules keep
 * base-only data, such as tax, cost price, barcodes, PLU, allergens and tags, off extra formats.
 */
using CALVILIO.POS.DistributorDataImporter.Model;
using System.Text.RegularExpressions;
using static CALVILIO.Common.Extensions.StringExtensions;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Products;

/// <summary>
/// Validates a product <see cref="ProductRow"/>
/// </summary>
public class ProductRowValidator : IRowValidator<ProductRow>
{
    /// <inheritdoc/>    
    public bool Validate(ProductRow row, List<string> allErrors)    
    {
        // Empty rows fail without adding any message and without touching the shared sets, so
        // blank lines never count as duplicates.
        if (row.IsEmpty)
        {
            return false;
        }

        var errors = new List<string>();
        ValidateName(row, errors);
        ValidateStyleColor(row, errors);
        ValidateCostPrice(row, errors);
        ValidateFormat(row, errors);
        ValidatePrices(row, errors);
        ValidateBarcode(row, errors);
        ValidatePLU(row, errors);
        ValidateVatPercentage(row, allErrors);
        ValidatePreparationOptions(row, allErrors);
        ValidatePreparationTexts(row, allErrors);
        ValidatePurchaseOptions(row, allErrors);
        ValidateDataSheetColumns(row, allErrors);
        ValidateStockUnit(row, allErrors);
        ValidateAllergens(row, allErrors);
        ValidateProductTags(row, allErrors);
        ValidateSizeAndColor(row, allErrors);
        ValidatePreparationTime(row, allErrors);

        allErrors.AddRange(errors);
        return !errors.Any();
    }

    private void ValidatePreparationTime(ProductRow row, List<string> allErrors)
    {
        if (!row.HasPreparationTimes)
        {
            return;
        }

        // The label used in messages is 'Pizza-Familiar' for product Pizza with format Familiar,
        // or just 'Pizza' when there is no format name.
        string productName;

        if (String.IsNullOrEmpty(row.FormatName))
        {
            productName = row.ProductName;
        }

        else
        {
            productName = row.ProductName + "-" + row.FormatName;
        }

        int preparationTimeInMinutes;
        int preparationTimeWarningInMinutes;

        // Raw text that is present but is not an integer ends the check with a single message, so
        // the range and order checks below only see values that parse; '7.5' fails here.
        if (!String.IsNullOrEmpty(row.RawPreparationTimeInMinutes) && !Int32.TryParse(row.RawPreparationTimeInMinutes, out preparationTimeInMinutes))
        {
            allErrors.Add("El producto {0} debe tener un tiempo de preparación de tipo entero".F(productName));
            return;
        }

        if (!String.IsNullOrEmpty(row.RawPreparationTimeWarningMinutes) && !Int32.TryParse(row.RawPreparationTimeWarningMinutes, out preparationTimeWarningInMinutes))
        {
            allErrors.Add("El producto {0} debe tener un tiempo de preaviso de tipo entero".F(productName));
            return;
        }

        
        if (row.PreparationTimeInMinutes == null && row.PreparationTimeWarningMinutes != null)
        {
            allErrors.Add("El producto {0} tiene tiempo de preaviso pero no de preparación".F(productName));
        }

        // Comparisons with a null time are false, so a missing time is never reported as zero or
        // less.
        if (row.PreparationTimeInMinutes <= 0)
        {
            allErrors.Add("El producto {0} tiene un tiempo de preparación menor o igual que cero".F(productName));
        }

        if (row.PreparationTimeWarningMinutes <= 0)
        {
            allErrors.Add("El producto {0} tiene un tiempo de preaviso menor o igual que cero".F(productName));
        }

        // Both times must be present to be compared; a preparation time of 5 with a warning of 5
        // is also reported.
        if (row.PreparationTimeInMinutes != null && row.PreparationTimeWarningMinutes != null)
        {
            //it is assumed that the preparation time warning is "before" the preparation time, so for example: Prep time = 5, warning = 3. Error = Prep time = 5, Warning = 6
            if (row.PreparationTimeWarningMinutes >= row.PreparationTimeInMinutes)
            {
                allErrors.Add("El producto {0} tiene un tiempo de preaviso mayor o igual que el tiempo de preparación".F(productName));
            }
        }
    }

    private void ValidateSizeAndColor(ProductRow row, List<string> allErrors)
    {
        if (!row.HasSizeAndColor)
        {
            return;
        }

        // A product with sizes and colors must be a single base-format row, must not be saleable
        // as an add-in, and must have stock control on; each broken rule adds its own message.
        if (!row.IsBaseFormat)
        {
            allErrors.Add("El producto {0} no puede tener formatos adicionales si contiene tallas y colores".F(row.ProductName));
        }

        if (row.SaleableAsAddin.HasValue)
        {
            if (row.SaleableAsAddin.Value)
            {
                allErrors.Add("El producto {0} no puede ser vendido como añadido si contiene tallas y colores".F(row.ProductName));
            }
        }

        // Unlike the add-in flag, a missing stock control value fails, because only an explicit
        // true passes.
        if (!row.HasStockControl.HasValue || !row.HasStockControl.Value)
        {
            allErrors.Add("El producto {0} debe controlar stock si contiene tallas y colores".F(row.ProductName));
        }

    }

    private void ValidateAllergens(ProductRow row, List<string> errors)
    {
        // Allergens belong only to the base format, and an extra format with any allergen is
        // reported under its format name; tags and the stock unit below follow the same rule.
        if (!row.IsBaseFormat && row.Allergens.Any())
        {
            errors.Add("El formato '{0}' no puede llevar alérgenos porque no es el formato base".F(row.FormatName));
        }
    }
    
    private void ValidateProductTags(ProductRow row, List<string> errors)
    {
        if (!row.IsBaseFormat && row.Tags.Any())
        {
            errors.Add("El formato '{0}' no puede llevar etiquetas porque no es el formato base".F(row.FormatName));
        }
    }
    
    private void ValidateStockUnit(ProductRow row, List<string> errors)
    {
        if (!row.IsBaseFormat && row.HasStockUnit)
        {
            errors.Add("El formato '{0}' no puede llevar una unidad de medida porque no es el formato base".F(row.FormatName));
        }
    }

    private void ValidatePurchaseOptions(ProductRow row, List<string> errors)
    {
        if (!row.HasPurchaseOptionsColumns)
        {
            return;
        }

        // The else-if chain gives at most one of these three messages. Extra formats may carry
        // neither a purchase tax nor a purchase unit, and the base format must carry both or
        // neither.
        if (!row.IsBaseFormat && (row.HasPurchaseVatPercentage || row.HasPurchaseUnit))
        {
            errors.Add("El formato '{0}' no puede llevar impuesto de compra o unidad de compra porque no es el formato base".F(row.FormatName));
        }
        else if (row.IsBaseFormat && row.HasPurchaseVatPercentage && !row.HasPurchaseUnit)
        {
            errors.Add("El producto '{0}' tiene asignado impuesto de compra pero no tiene asignada unidad de compra".F(row.ProductName));
        }
        else if (row.IsBaseFormat && row.HasPurchaseUnit && !row.HasPurchaseVatPercentage)
        {
            errors.Add("El producto '{0}' tiene asignada unidad de compra pero no tiene asignado impuesto de compra".F(row.ProductName));
        }

        // This is checked apart from the chain, so a negative purchase tax is reported even
        // alongside one of the messages above; null passes.
        if (row.PurchaseVatPercentage is < decimal.Zero)
        {
            errors.Add($"El impuesto de compra del producto '{row.ProductName}' debe ser mayor o igual que cero");
        }
    }

    private void ValidatePreparationOptions(ProductRow row, ICollection<string> errors)
    {
        if (!row.HasPreparationOptionsColumns)
        {
            return;
        }

        // Each failure returns at once, so a row gets at most one message here. Extra formats may
        // have neither a preparation order nor a preparation type, and the base format needs both
        // or neither.
        if (!row.IsBaseFormat && (row.HasPreparationOrder || row.HasPreparationType))
        {
            errors.Add("El formato '{0}' no puede llevar tipo u orden de preparación porque no es el formato base".F(row.FormatName));
            return;
        }

        if (row.IsBaseFormat)
        {
            if (row.HasPreparationOrder && !row.HasPreparationType)
            {
                errors.Add("El producto '{0}' tiene asignado orden de preparación pero no tiene asignado tipo de preparación".F(row.ProductName));
                return;
            }

            if (row.HasPreparationType && !row.HasPreparationOrder)
            {
                errors.Add("El producto '{0}' tiene asignado tipo de preparación pero no tiene asignado orden de preparación".F(row.ProductName));
            }
        }
    }

    private void ValidatePreparationTexts(ProductRow row, ICollection<string> errors)
    {
        if (!row.HasPreparationTextsColumns)
        {
            return;
        }

        // This rule holds for every format, the base format included: the document text and the
        // preparation text must both be set. Each case returns after its message, so an incomplete
        // pair gets exactly one message.
        if (row.HasDocumentText && !row.HasPreparationText)
        {
            errors.Add("El formato '{0}' tiene asignado texto para documento pero no tiene asignado texto para comanda".F(row.FormatName));
            return;
        }

        if (row.HasPreparationText && !row.HasDocumentText)
        {
            errors.Add("El formato '{0}' tiene asignado texto para comanda pero no tiene asignado texto para documento".F(row.FormatName));
            return;
        }

        if (!row.HasDocumentText && !row.HasPreparationText)
        {
            errors.Add("El formato '{0}' no tiene asignado ni texto para documento ni texto para comanda".F(row.FormatName));
        }
    }

    private void ValidateDataSheetColumns(ProductRow row, List<string> errors)
    {
        if (row.HasDataSheetText && !row.IsBaseFormat)
        {
            errors.Add("El formato '{0}' no puede llevar el texto asociado a la ficha de producto porque no es el formato base".F(row.FormatName));
        }

        if (row.HasDataSheetImage && !row.IsBaseFormat)
        {
            errors.Add("El formato '{0}' no puede llevar la imagen asociada a la ficha de producto porque no es el formato base".F(row.FormatName));
        }
    }

    private void ValidateBarcode(ProductRow row, ICollection<string> errors)
    {
        // Here the base format is the row whose product name equals its format name exactly, case
        // included. An extra format gets one message for each barcode it lists.
        foreach (string barcode in row.ProductBarcodes)
        {
            var productName = row.ProductName;
            var formatName = row.FormatName;

            if (productName != formatName)
            {
                errors.Add("El formato '{0}' no puede llevar código de barras porque no es el formato base".F(formatName));
            }
            else if (barcodes.Contains(barcode))
            {
                // Barcodes are compared ignoring case across all products; a duplicate is reported
                // and is not recorded again.
                errors.Add("El código de barras '{0}' del producto '{1}' está duplicado".F(barcode, productName));
            }
            else
            {
                barcodes.Add(barcode);
            }
        }
    }

    private void ValidatePLU(ProductRow row, ICollection<string> errors)
    {
        var plu = row.PLU;

        if (String.IsNullOrEmpty(plu))
        {
            return;
        }

        var productName = row.ProductName;
        var formatName = row.FormatName;

        // These checks stop at the first failure, so a PLU is recorded only when it is on the base
        // format, is new, and is all digits. A rejected '12A' is never recorded, so a later '12A'
        // is again reported as not numeric, not as duplicated.
        if (productName != formatName)
        {
            errors.Add("El formato '{0}' no puede llevar PLU porque no es el formato base".F(formatName));
        }
        else if (plus.Contains(plu))
        {
            errors.Add("La PLU '{0}' del producto '{1}' está duplicado".F(plu, productName));
        }
        else if (!Regex.IsMatch(plu, @"^\d+$"))
        {
            errors.Add("La PLU '{0}' del producto '{1}' debe ser numérica".F(plu, productName));
        }
        else
        {
            plus.Add(plu);
        }
    }

    private void ValidateName(ProductRow row, ICollection<string> errors)
    {
        var productName = row.ProductName;
        var formatName = row.FormatName;

        // Only an exact empty string is reported here, and the method returns before recording
        // anything.
        if (productName == string.Empty)
        {
            errors.Add("La fila {0} tiene un producto sin nombre".F(row.RowIndex));
            return;
        }

        // Duplicates are reported only for rows without a format name, but every named row records
        // its product name. With a Café/Café row followed by a Café row with no format, the second
        // row is reported as repeated.
        if (formatName == string.Empty && names.Contains(productName))
        {
            errors.Add("El producto '{0}' se encuentra repetido".F(productName));
            return;
        }

        names.Add(productName);
    }

    private static void ValidatePrices(ProductRow row, ICollection<string> errors)
    {
        try
        {
            // A price fails when either its main price or its add-in price is below zero. A
            // FormatException while reading the prices becomes one message, and messages already
            // added for earlier prices stay in the list.
            foreach (var price in row.Prices.Where(price => price.MainPrice < decimal.Zero || price.AddinPrice < decimal.Zero))
            {
                errors.Add("El precio de '{0}' en '{1}' debe ser mayor o igual que cero".F(row.ProductName, price.PriceListName));
            }
        }
        catch (FormatException)
        {
            errors.Add("El producto '{0}' tiene un precio con formato incorrecto".F(row.ProductName));
        }
    }

    private static void ValidateStyleColor(ProductRow row, ICollection<string> errors)
    {
        if (!row.HasValidColor)
        {
            errors.Add($"El producto '{row.ProductName}' tiene el color '{row.RawColor}' que no es válido");
        }
    }

    private static void ValidateCostPrice(ProductRow row, ICollection<string> errors)
    {
        if (row.CostPrice is < decimal.Zero)
        {
            errors.Add("El precio de coste del producto '{0}' debe ser mayor o igual que cero".F(row.ProductName));
        }

        var productName = row.ProductName;
        var formatName = row.FormatName;

        // Both cost price checks run independently, so a negative cost price on an extra format
        // gets two messages.
        if (row.CostPrice != null && productName != formatName)
        {
            errors.Add("El formato '{0}' no puede tener precio de coste. Sólo se puede asociar precio de coste al formato base.".F(formatName));
        }
    }

    private static void ValidateVatPercentage(ProductRow row, ICollection<string> errors)
    {
        if (row.VatPercentage is < decimal.Zero)
        {
            errors.Add("El impuesto del producto '{0}' debe ser mayor o igual que cero".F(row.ProductName));
        }

        var productName = row.ProductName;
        var formatName = row.FormatName;

        // This works like the cost price: a negative tax and a tax on an extra format are separate
        // messages, and null passes both.
        if (row.VatPercentage != null && productName != formatName)
        {
            errors.Add("El formato '{0}' no puede tener impuesto. Sólo se puede asociar un impuesto al formato base.".F(formatName));
        }
    }

    /// <summary>
    /// These sets are shared by every row validated by this instance and compare ignoring case.
    /// They hold product names, format names, base-format barcodes and accepted PLUs.
    /// </summary>
    private readonly HashSet<string> names = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> formats = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> barcodes = new(StringComparer.OrdinalIgnoreCase);
    private readonly HashSet<string> plus = new(StringComparer.OrdinalIgnoreCase);

    private void ValidateFormat(ProductRow row, ICollection<string> errors)
    {
        var productName = row.ProductName;
        var formatName = row.FormatName;
        var ratio = row.FormatRatio;

        // Every non-empty format name is recorded, base formats included, so with Pizza/Grande
        // followed by Pasta/Grande the second row fails. Empty format names are never recorded, so
        // they never count as repeated.
        if (formats.Contains(formatName))
        {
            errors.Add("El formato '{0}' se encuentra repetido".F(formatName));
        }

        else if (formatName != string.Empty)
        {
            formats.Add(formatName);
        }

        // Only the base format, where product and format names match, must have a ratio of exactly
        // 1; a ratio of 2 on the base row is reported.
        if (formatName == productName && ratio != 1) //no assertion with decimals, an error could occur
        {
            errors.Add($"El formato base del producto '{productName}' debe tener un ratio igual a 1");
        }

        if (ratio <= decimal.Zero)
        {
            errors.Add($"El formato '{formatName}' debe tener un ratio mayor que 0");
        }

        // A format that is given in the raw data but has no raw ratio is reported under its raw
        // name, in addition to any ratio messages above.
        if (row.RawFormat != string.Empty)
        {
            if (row.RawRatio == null)
            {
                errors.Add("El formato '{0}' no tiene asociado un ratio".F(row.RawFormat));
            }
        }
    }
}
