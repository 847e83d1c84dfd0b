/*
 * Holds the immutable unit data used for shelf prices: a reference unit text, a reference quantity
 * and the actual quantity, with either quantity allowed to be absent.
 */
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class ShelfPriceInfo
    {
        private readonly string referenceUnits;
        private readonly decimal? referenceQuantity;
        private readonly decimal? actualQuantity;

        /// <summary>
        /// Default has empty units and no quantities.
        /// </summary>
        public ShelfPriceInfo() : this(string.Empty, null, null)
        {
        }

        public ShelfPriceInfo(string referenceUnits, decimal? referenceQuantity, decimal? actualQuantity)
        {
            this.referenceUnits = referenceUnits;
            this.referenceQuantity = referenceQuantity;
            this.actualQuantity = actualQuantity;
        }

        public string ReferenceUnits
        {
            get { return referenceUnits; }
        }

        public decimal? ReferenceQuantity
        {
            get { return referenceQuantity; }
        }

        public decimal? ActualQuantity
        {
            get { return actualQuantity; }
        }
    }
}
