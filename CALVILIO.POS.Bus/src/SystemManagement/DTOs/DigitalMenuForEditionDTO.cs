/*
 * Holds the settings of one digital menu for editing. These cover texts, header image bytes,
 * chosen categories and price lists paired with Existing… arrays, colours and display switches. It
 * also holds payment text and flag, a suggested category, terms, CSS content and an ISO code.
 */
using System;
using System.Drawing;

using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DigitalMenuForEditionDTO : IWithIdentity
    {
        /// <summary>
        /// Almost every property gets a non-null start; OwnerMachineId and ExpectedOwnerMachineId
        /// are the exceptions and stay null on a fresh instance.
        /// </summary>
        public DigitalMenuForEditionDTO()
        {
            Id = 0;
            Name = String.Empty;
            Description = String.Empty;
            FooterText = String.Empty;
            // HeaderImage starts as a zero-length byte array, not null, so code reading it can
            // test Length without a null check.
            HeaderImage = new Byte[] { };
            Categories = new CategoryInListDTO[] { };
            ExistingCategories = new CategoryInListDTO[] { };
            ExistingPriceLists = new PriceListInListDTO[] { };
            PriceList = new PriceListInListDTO();
            // Color.Empty is the System.Drawing value whose IsEmpty is true, unlike BackColor,
            // which starts as an actual colour, White.
            Color = Color.Empty;
            BackColor = Color.White;
            SmartMenuUrl = String.Empty;
            AdditionalPriceList1 = new PriceListInListDTO();
            AdditionalPriceList2 = new PriceListInListDTO();
            // ShowAddins, ShowAllergens and SmartMenuPaymentEnabled all start true, so a new menu
            // has them on until cleared.
            ShowAddins = true;
            ShowAllergens = true;
            PaymentConfirmationText = String.Empty;
            SmartMenuPaymentEnabled = true;
            SuggestedCategory = new CategoryInListDTO();
            SuggestedCategoryInfoText=string.Empty;
            TermsAndConditions = string.Empty;
            CSSContent = string.Empty;
            ISOCode= string.Empty;
        }
    
        #region DigitalMenuForEditionDTO Properties

        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Byte[] HeaderImage { get; set; }
        public CategoryInListDTO[] Categories { get; set; }
        public CategoryInListDTO[] ExistingCategories { get; set; }
        public PriceListInListDTO[] ExistingPriceLists { get; set; }
        public PriceListInListDTO PriceList { get; set; }
        public Color Color { get; set; }
        public String SmartMenuUrl { get; set; }
        public PriceListInListDTO AdditionalPriceList1 { get; set; }
        public PriceListInListDTO AdditionalPriceList2 { get; set; }
        public bool ShowAddins { get; set; }
        public bool ShowAllergens { get; set; }
        public string OwnerMachineId { get; set; }
        public string ExpectedOwnerMachineId { get; set; }
        public string FooterText { get; set; }
        public Color BackColor { get; set; }
        public string PaymentConfirmationText { get; set; }
        public bool SmartMenuPaymentEnabled { get; set; }
        public CategoryInListDTO SuggestedCategory { get; set; }
        public string SuggestedCategoryInfoText { get; set; }
        public string TermsAndConditions { get; set; }
        public string CSSContent { get; set; }
        public string ISOCode { get; set; }

        #endregion

    }
}
