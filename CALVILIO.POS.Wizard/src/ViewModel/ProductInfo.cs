/*
 * Mutable view-model for one product: name, image key, colour, VAT id, and whether it can be sold
 * as a main item, as an add-in, or both.
 */
namespace CALVILIO.POS.Wizard.ViewModel
{
    using System.Drawing;
    using CALVILIO.Common.Extensions;

    public class ProductInfo
    {
        public bool SaleableAsAddin { get; set; }
        public bool SaleableAsMain { get; set; }
        public string Name { get; set; }
        public string ImageIndex { get; set; }

        public Color BackColor { get; set; }
        public int VatId { get; set; }

        /// <summary>
        /// Not set by the constructor; FamilyInfo assigns it when the product is placed in its
        /// Products.
        /// </summary>
        public FamilyInfo Family { get; set; }

        public string[] Addins { get; set; }

        public ProductInfo(string name, string imageIndex, bool saleableAsMain, bool saleableAsAddin, Color backColor, int vatId)
        {
            this.Name = name;
            this.VatId = vatId;
            this.BackColor = backColor;
            this.ImageIndex = imageIndex;
            this.SaleableAsMain = saleableAsMain;
            this.SaleableAsAddin = saleableAsAddin;
            this.Addins = new string[0];
        }
    }
}
