/*
 * Holds one sale format for editing: translatable name, document and preparation texts, a ratio,
 * the saleable-as-main and saleable-as-addin flags, the ask-for-addins flag, style, prices, addin
 * roles, customer special prices and two optional preparation times. The constructor fills every
 * reference with a blank object or empty array and leaves both times null. Equality is by value
 * over all fourteen properties, and the hash is built from the same fourteen, with arrays counted
 * only by length.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SaleFormatForEditionDTO
    {
        public SaleFormatForEditionDTO()
        {
            Id                          = 0;
            Name                        = new TranslatableStringDTO();
            Ratio                       = 0;
            SaleableAsMain              = false;
            SaleableAsAddin             = false;
            Style                       = new StyleForEditionDTO();
            Prices                      = new ProductPriceDTO[0];
            AddinRoles                  = new AddinRoleForEditionDTO[0];
            AskForAddins                = false;
            DocumentText                = new TranslatableStringDTO();
            PreparationText             = new TranslatableStringDTO();
            // SpecialPrices uses the shared Array.Empty instance while Prices and AddinRoles get
            // new zero-length arrays; SequenceEqual treats all of them as equal empty sequences.
            SpecialPrices               = Array.Empty<CustomerSpecialPriceForSaleFormatEditionDTO>(); 
            // default(int?) is null, meaning no time has been entered; null and 0 differ under
            // Equals.
            PreparationTimeInMinutes    = default(int?);
            PreparationTimeWarningMinutes = default(int?);
        }

        public int                                     Id                               { get; set; }
        public TranslatableStringDTO                   Name                             { get; set; }
        /// <summary>
        /// Ratio is a decimal, so 1.0 and 1.00 are equal under == and give the same hash.
        /// </summary>
        public decimal                                 Ratio                            { get; set; }
        public bool                                    SaleableAsMain                   { get; set; }
        public bool                                    SaleableAsAddin                  { get; set; }
        public StyleForEditionDTO                      Style                            { get; set; }
        public ProductPriceDTO[]                       Prices                           { get; set; }
        public AddinRoleForEditionDTO[]                AddinRoles                       { get; set; }
        public bool                                    AskForAddins                     { get; set; }
        public TranslatableStringDTO                   DocumentText                     { get; set; }
        public TranslatableStringDTO                   PreparationText                  { get; set; }
        public CustomerSpecialPriceForSaleFormatEditionDTO[] SpecialPrices               { get; set; }
        public int?                                    PreparationTimeInMinutes         { get; set; }   
        public int?                                    PreparationTimeWarningMinutes    { get; set; }   

        /// <summary>
        /// Name, Style and the two texts go through static object.Equals, which returns true for
        /// two nulls and otherwise defers to the field type's own Equals. An array field matches
        /// when both sides refer to the same array, or both are non-null and SequenceEqual finds
        /// each pair of elements equal by their Equals; a null array never matches an empty one.
        /// </summary>
        protected bool Equals(SaleFormatForEditionDTO other)
        {
            // Prices, AddinRoles and SpecialPrices are compared element by element; their hash uses
            // the array lengths.
            return Id == other.Id && Equals(Name, other.Name) && Ratio == other.Ratio && SaleableAsMain == other.SaleableAsMain && SaleableAsAddin == other.SaleableAsAddin && Equals(Style, other.Style) && (ReferenceEquals(Prices, other.Prices) || Prices != null && other.Prices != null && Prices.SequenceEqual(other.Prices)) && (ReferenceEquals(AddinRoles, other.AddinRoles) || AddinRoles != null && other.AddinRoles != null && AddinRoles.SequenceEqual(other.AddinRoles)) && AskForAddins == other.AskForAddins &&
                 Equals(DocumentText, other.DocumentText) && Equals(PreparationText, other.PreparationText) && (ReferenceEquals(SpecialPrices, other.SpecialPrices) || SpecialPrices != null && other.SpecialPrices != null && SpecialPrices.SequenceEqual(other.SpecialPrices)) &&
                 PreparationTimeInMinutes == other.PreparationTimeInMinutes && PreparationTimeWarningMinutes == other.PreparationTimeWarningMinutes;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type match, so an instance of a derived type never equals one of this type.
            if (obj.GetType() != GetType()) return false;
            return Equals((SaleFormatForEditionDTO) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id;
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Ratio.GetHashCode();
                hashCode = (hashCode*397) ^ SaleableAsMain.GetHashCode();
                hashCode = (hashCode*397) ^ SaleableAsAddin.GetHashCode();
                hashCode = (hashCode*397) ^ (Style != null ? Style.GetHashCode() : 0);
                // Hashing array lengths stays consistent with Equals, since equal sequences have
                // equal lengths; two formats that differ only in one price's value share a hash
                // and are told apart by Equals.
                hashCode = (hashCode*397) ^ (Prices != null ? Prices.Length : 0);
                hashCode = (hashCode*397) ^ (AddinRoles != null ? AddinRoles.Length : 0);
                hashCode = (hashCode*397) ^ AskForAddins.GetHashCode();
                hashCode = (hashCode*397) ^ (DocumentText != null ? DocumentText.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (PreparationText != null ? PreparationText.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (SpecialPrices != null ? SpecialPrices.Length : 0);
                // int?.GetHashCode gives 0 for null, so null and 0 hash alike here even though
                // Equals separates them.
                hashCode = (hashCode*397) ^ PreparationTimeInMinutes.GetHashCode();
                hashCode = (hashCode * 397) ^ PreparationTimeWarningMinutes.GetHashCode();
                return hashCode;
            }
        }

    }
}
