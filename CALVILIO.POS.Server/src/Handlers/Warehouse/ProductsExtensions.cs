/*
 * Extensions that find a product by barcode or by id, and that resolve the size and color of a
 * product sold by size and color. Both lookup overloads use the barcode whenever it is non-empty
 * and ignore the id in that case. TryGetSizeAndColor tries an exact, case-insensitive barcode
 * match first and falls back to matching the end of the description.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse;

public static class ProductsExtensions
{
    /// <summary>
    /// Returns null when nothing matches; productId is consulted only when the barcode is null or
    /// empty.
    /// </summary>
    public static ProductDetailsForPurchaseDTO FindByBarcodeOrId(this IEnumerable<ProductDetailsForPurchaseDTO> products, string anyBarcode, int productId)
    {
        return string.IsNullOrEmpty(anyBarcode)
            ? products.FirstOrDefault(x => x.Id == productId)
            : products.FirstOrDefault(x => x.Barcodes.Contains(anyBarcode));
    }

    public static ProductBase? FindByBarcodeOrId(this IProductRepository productRepository, string anyBarcode, int productId) 
    {
        return string.IsNullOrEmpty(anyBarcode)
            ? productRepository.FindById(productId)
            : productRepository.FindByBarcode(anyBarcode);
    }

    /// <summary>
    /// Precondition: the product must be sold by size and color, enforced through Check.Require.
    /// </summary>
    public static bool TryGetSizeAndColor(this ProductBase product, string barcode, string description, out Size size, out Color color)
    {
        Check.Require(
            product.IsSoldBySizeAndColor,
            "El producto debe llevar talla y color"
        );

        var sizingAndColorBarcode = product
            .GetSizingAndColorBarcodes()
            .FirstOrDefault(x => string.Equals(x.Value, barcode, StringComparison.InvariantCultureIgnoreCase));

        if (sizingAndColorBarcode is not null)
        {
            size = sizingAndColorBarcode.Size;
            color = sizingAndColorBarcode.Color;
            return true;
        }

        // Sizes are scanned in the outer loop and colors in the inner one, and the first pair
        // whose " size/color" suffix ends the description wins. Example: size M and color Red
        // match "Shirt M/Red". Unlike the barcode match, this comparison is not case-insensitive.
        foreach (var s in product.Sizes)
        {
            foreach (var c in product.Colors)
            {
                var descriptionSeparator = $" {s.Name}/{c.Name}";

                if (description.EndsWith(descriptionSeparator))
                {
                    size = s;
                    color = c;
                    return true;
                }
            }
        }

        // On failure the out values are set to the Null size and color, and the method returns
        // false.
        size = Size.Null;
        color = Color.Null;
        return false;
    }
}
