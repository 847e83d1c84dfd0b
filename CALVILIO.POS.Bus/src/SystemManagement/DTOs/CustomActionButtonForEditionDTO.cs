/*
 * Editable custom action button: translatable text, a command string, an action type, light and
 * dark images, and one selected item per target kind (payment method, named discount, offer and
 * price list). Each selection sits next to an Existing array that lists the options. The
 * constructor gives every selection a fresh object and every Existing array zero length.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Display;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CustomActionButtonForEditionDTO : IWithIdentity
    {
        public CustomActionButtonForEditionDTO()
        {
            Id = 0;
            Text = new TranslatableStringDTO();
            Command = string.Empty;
            ActionType = CustomActionType.External;
            // Both images stay null rather than empty arrays, unlike other image-holding DTOs
            // here, so any reader must handle null.
            LightImage = null;
            ExistingActionTypes = new CustomActionType[0];
            ExistingPaymentMethods = new PaymentMethodInListDTO[0];
            DirectPayment = new PaymentMethodInListDTO();
            DarkImage = null;
            ExistingNamedDiscounts = new NamedDiscountInListDTO[0];
            NamedDiscount = new NamedDiscountInListDTO();
            ExistingOffers = new OfferInListDTO[0];
            Offer = new OfferInListDTO();
            ExistingPriceLists = new PriceListInListDTO[0];
            PriceList = new PriceListInListDTO();
            ShowUrlInEmbeddedViewer = false;
        }

        public int Id { get; set; }
        public TranslatableStringDTO Text { get; set; }
        public string Command { get; set; }
        public byte[] LightImage { get; set; }
        public CustomActionType ActionType { get; set; }
        public CustomActionType[] ExistingActionTypes { get; set; }
        public PaymentMethodInListDTO[] ExistingPaymentMethods { get; set; }
        public PaymentMethodInListDTO DirectPayment { get; set; }
        public byte[] DarkImage { get; set; }
        public NamedDiscountInListDTO[] ExistingNamedDiscounts { get; set; }
        public NamedDiscountInListDTO NamedDiscount { get; set; }
        public OfferInListDTO[] ExistingOffers { get; set; }
        public OfferInListDTO Offer { get; set; }
        public PriceListInListDTO[] ExistingPriceLists { get; set; }
        public PriceListInListDTO PriceList { get; set; }
        /// <summary>
        /// This flag is not set in the constructor, so it starts false as a bool default.
        /// </summary>
        public bool AllowAdvancedDirectPayment { get; set; }
        public bool ShowUrlInEmbeddedViewer { get; set; }
    }
}
