/*
 * Bundles one digital menu: sender identity, token, texts, colours, header image, price lists,
 * categories, products, tags, allergens, predefined notes, language codes, resources and display
 * flags. Products is typed as ProductBaseSMDTO, so one array can hold both ProductSMDTO and
 * MenuSMDTO entries.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	public class DigitalMenuSMDTO
    {
        public int Version { get; set; }

        public SenderSMDTO Sender { get; set; }

        public string Id { get; set; }
       
        public string Token { get; set; }
       
        public string Name { get; set; }
       
        public string Description { get; set; }
       
        public string FooterText { get; set; }
       
        public string Color { get; set; }
       
        public string BackColor { get; set; }
       
        /// <summary>
        /// Raw bytes, which a JSON serializer writes as a base64 string.
        /// </summary>
        public byte[] HeaderImage { get; set; }

        public PriceListSMDTO[] PriceLists { get; set; }
       
        public CategorySMDTO[] Categories { get; set; }
       
        public ProductBaseSMDTO[] Products { get; set; }
       
        public ProductTagSMDTO[] ProductTags { get; set; }
       
        public AllergenSMDTO[] Allergens { get; set; }
       
        public PredefinedNoteSMDTO[] Notes { get; set; }
       
        public bool ShowAllergens { get; set; }

        public bool ShowAddins { get; set; }

        public string[] Languages { get; set; }

        /// <summary>
        /// Maps each key to an array of strings; this type does not tie array positions to the
        /// Languages order.
        /// </summary>
        public IDictionary<string, string[]> Resources { get; set; }

        public string PaymentConfirmationText { get; set; }

        /// <summary>
        /// A plain int, so it reads 0 when no value was set.
        /// </summary>
        public int SuggestedCategoryId { get; set; }

        public string SuggestedCategoryInfoText { get; set; }

        public string TermsAndConditions { get; set; }

        public string CSSContent { get; set; }

        public string ISOCode { get; set; }
    }
}
