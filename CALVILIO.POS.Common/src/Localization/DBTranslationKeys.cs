/*
 * Builds the string keys under which per-record translations are looked up, with one static method
 * per translated field. Each key is a slash-separated path of an entity segment, the record's id
 * and a field name, so one id yields distinct keys for Name, Text, StyleText and similar fields.
 * The methods hold no state and need no call order; they only format text. A result must match
 * exactly the key under which the translation was stored, including the spelling of every literal
 * segment.
 */
namespace CALVILIO.POS.Common.Localization
{
    public static class DBTranslationKeys
    {
        /// <summary>
        /// For example, ProductName(42) gives "Product/42/Name". There is no range check, so an id
        /// of 0 or a negative id still produces a key.
        /// </summary>
        public static string ProductName(int productId)
        {
            return $"Product/{productId}/Name";
        }

        /// <summary>
        /// Sale formats have four keys that share the SaleFormat/{id} prefix and differ only in the
        /// last segment: Name, PreparationText, DocumentText and StyleText.
        /// </summary>
        public static string SaleFormatName(int saleFormatId)
        {
            return $"SaleFormat/{saleFormatId}/Name";
        }

        public static string SaleFormatPreparationText(int saleFormatId)
        {
            return $"SaleFormat/{saleFormatId}/PreparationText";
        }

        public static string SaleFormatDocumentText(int saleFormatId)
        {
            return $"SaleFormat/{saleFormatId}/DocumentText";
        }
        
        public static string SaleFormatStyleText(int saleFormatId)
        {
            return $"SaleFormat/{saleFormatId}/StyleText";
        }

        public static string AddinRoleName(int addinRoleId)
        {
            return $"AddinRole/{addinRoleId}/Name";
        }
        
        public static string AddinRoleStyleText(int addinRoleId)
        {
            return $"AddinRole/{addinRoleId}/StyleText";
        }
        
        /// <summary>
        /// This is the only key built from two numbers. MenuGroupName(7, 2) gives
        /// "MenuGroup/7/2/Name", so a group is identified by its menu plus its index, and swapping
        /// the arguments silently yields a different key.
        /// </summary>
        public static string MenuGroupName(int menuId, int groupIndex)
        {
            return $"MenuGroup/{menuId}/{groupIndex}/Name";
        }

        public static string MajorGroupName(int majorGroupId)
        {
            return $"MajorGroup/{majorGroupId}/Name";
        }

        public static string FamilyName(int familyId)
        {
            return $"Family/{familyId}/Name";
        }

        public static string SizeName(int sizeId)
        {
            return $"Size/{sizeId}/Name";
        }

        public static string ColorName(int colorId)
        {
            return $"Color/{colorId}/Name";
        }

        /// <summary>
        /// This key sits apart from FamilyName but shares its Family/{id} prefix; the two differ
        /// only in the final segment.
        /// </summary>
        public static string FamilyStyleText(int familyId)
        {
            return $"Family/{familyId}/StyleText";
        }

        public static string CategoryName(int categoryId)
        {
            return $"Category/{categoryId}/Name";
        }

        public static string CategoryStyleText(int categoryId)
        {
            return $"Category/{categoryId}/StyleText";
        }

        public static string NamedDiscountName(int discountId)
        {
            return $"NamedDiscount/{discountId}/Name";
        }

        public static string NamedDiscountStyleText(int namedDiscountId)
        {
            return $"NamedDiscount/{namedDiscountId}/StyleText";
        }

        public static string PaymentMethodName(int paymentMethodId)
        {
            return $"PaymentMethod/{paymentMethodId}/Name";
        }

        public static string PaymentMethodStyleText(int paymentMethodId)
        {
            return $"PaymentMethod/{paymentMethodId}/StyleText";
        }

        /// <summary>
        /// Text fields like this one end in /Text rather than /Name. The segment is part of the
        /// key, so the two forms cannot be swapped.
        /// </summary>
        public static string PredefinedNoteText(int predefonedNotesId)
        {
            return $"PredefinedNote/{predefonedNotesId}/Text";
        }

        public static string PredefinedNoteStyleText(int predefinedNoteId)
        {
            return $"PredefinedNote/{predefinedNoteId}/StyleText";
        }

        public static string SaleCenterStyleText(int saleCenterId)
        {
            return $"SaleCenter/{saleCenterId}/StyleText";
        }

        public static string UserStyleText(int userId)
        {
            return $"User/{userId}/StyleText";
        }

        public static string CustomActionButtonText(int actionButtonId)
        {
            return $"CustomActionButon/{actionButtonId}/Text";
        }

        public static string PreparationOrderName(int preparationOrderId)
        {
            return $"PreparationOrder/{preparationOrderId}/Name";
        }

        public static string PreparationTypeName(int preparationTypeId)
        {
            return $"PreparationType/{preparationTypeId}/Name";
        }

        public static string LineCancellationReasonText(int lineCancellationReasonId)
        {
            return $"LineCancellationReason/{lineCancellationReasonId}/Text";
        }

        public static string OfferName(int offerId)
        {
            return $"Offer/{offerId}/Name";
        }

        public static string PriceListName(int priceListId)
        {
            return $"PriceLise/{priceListId}/Name";
        }

        public static string AllergenName(int allergenId)
        {
            return $"Allergen/{allergenId}/Name";
        }
    }
}
