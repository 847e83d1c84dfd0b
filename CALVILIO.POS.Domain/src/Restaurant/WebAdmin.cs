using System.Collections.Generic;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Restaurant
{    
    /// <summary>
    /// Esta entidad representa configuración general para el comportamiento del WebAdmin.
    /// </summary>
    public class WebAdmin : Entity<WebAdmin>
    {
        public WebAdmin()
            : base()
        {
            // Text settings start empty rather than null.
            this.LanguageCode = string.Empty;
            this.LogoImageData = string.Empty;

            // Every tag set starts empty. The setters are public, so a caller can replace a set,
            // including with null.
            this.MenusCategoryTags = new HashSet<string>();
            this.ReportsCategoryTags = new HashSet<string>();
            this.InventoryCountsCategoryTags = new HashSet<string>();
            this.RestocksCategoryTags = new HashSet<string>();
            this.PredefinedNotesCategoryTags = new HashSet<string>();
            this.PurchaseOrdersCategoryTags = new HashSet<string>();
            this.StockTransfersCategoryTags = new HashSet<string>();

            // Prices are included in the product list by default.
            this.IncludePricesInProductList = true;
            // The default limit is 20000 products. No bound is enforced here, so zero or a
            // negative number is accepted.
            this.MaxProductsInProductList = 20000;
        }

        /// <summary>
        /// Código de idioma que se está usando actualmente en el WebAdmin.
        /// </summary>
        public virtual string LanguageCode { get; set; }

        /// <summary>
        /// Logotipo que se sube type BASE64 en texto plano.
        /// </summary>
        public virtual string LogoImageData { get; set; }

        /// <summary>
        /// Etiquetas de categorías de menú que el usuario ha seleccionado en la lista de menús.
        /// </summary>
        public virtual ISet<string> MenusCategoryTags { get; set; }

        /// <summary>
        /// Etiquetas de categorías de informe que el usuario ha seleccionado en la lista de informes.
        /// </summary>
        public virtual ISet<string> ReportsCategoryTags { get; set; }

        /// <summary>
        /// Etiquetas de categorías de conteo de inventario que el usuario ha seleccionado en la lista 
        /// de conteos de inventario.
        /// </summary>
        public virtual ISet<string> InventoryCountsCategoryTags { get; set; }

        /// <summary>
        /// Etiquetas de categorías de restock que el usuario ha seleccionado en la lista 
        /// de restocks.
        /// </summary>
        public virtual ISet<string> RestocksCategoryTags { get; set; }

        /// <summary>
        /// Etiquetas de categorías de notas predefinidas que el usuario ha seleccionado en la lista 
        /// de notas predefinidas.
        /// </summary>
        public virtual ISet<string> PredefinedNotesCategoryTags { get; set; }

        /// <summary>
        /// Etiquetas de categorías de ordenes de compra que el usuario ha seleccionado en la lista 
        /// de ordenes de compra.
        /// </summary>
        public virtual ISet<string> PurchaseOrdersCategoryTags { get; set; }

        /// <summary>
        /// Etiquetas de categorías de movimientos de stock que el usuario ha seleccionado en la lista 
        /// de movimientos de stock.
        /// </summary>
        public virtual ISet<string> StockTransfersCategoryTags { get; set; }

        public virtual bool IncludePricesInProductList { get; set; }

        public virtual int MaxProductsInProductList { get; set; }

        public override string ToString()
        {
            // Fixed text that does not depend on Id or any setting.
            return "Administración Web";
        }
    }
}
