/*
 * A logically deletable product sheet that links a text and an image id to a product.
 */
using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class ProductDataSheet : LogicalDeletionEntity<ProductDataSheet>
    {
        public ProductDataSheet()
        {
        }

        public ProductDataSheet(string text, Guid imageId, ProductBase product)
        {
            Text = text;
            ImageId = imageId;
            Product = product;
        }

        public virtual string Text { get; set; }

        public virtual Guid ImageId { get; set; }

        public virtual ProductBase Product { get; set; }

        /// <summary>
        /// Produces a label such as "Ficha de Producto/7: text" from the id and the text.
        /// </summary>
        public override string ToString()
        {
            return $"Ficha de Producto/{Id}: {Text}";
        }
    }
}
