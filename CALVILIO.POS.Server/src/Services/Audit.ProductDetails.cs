/*
 * Builds localized, multi-line audit text in the default language, for a product's full
 * configuration and for several product-related lists. The main Details overload writes the
 * product's general fields, then fields that depend on its origin, then each sale format with its
 * addin roles and prices, and finally lot traceability. Two private overloads format addin roles
 * and regular suppliers, and the main overload nests their output. Each list overload writes a
 * heading and then one tab-indented line per item. No state is shared between calls: every method
 * fills its own StringBuilder and returns the resulting string.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.Server.Services
{
    public static partial class Audit
    {
        #region Details

        /// <summary>
        /// Preconditions: saleFormats needs at least one element, and its first entry is paired
        /// with dto.SaleFormats[0]. dataSheet must not be null. Each later format must match
        /// exactly one DTO sale format by name. The unit needed by the product's origin must be
        /// set.
        /// </summary>
        public static string Details(Product product, SaleFormat[] saleFormats, ProductDataSheet dataSheet, ProductForEditionDTO dto)
        {
            // Header lines are written in a fixed order, and each one is localized with
            // DEFAULT_LANGUAGE_CODE. The data sheet line passes two arguments, the text and the
            // image id.
            StringBuilder res = new StringBuilder()
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ID, product.Id))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, product.Name))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_VAT, String(product.Vat)))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FAMILY, String(product.Family)))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPARATION_TYPE, String(product.PreparationType)))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_BARCODE, product.BarcodeSummary))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PLU, product.PriceLookUpCode))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COST_PRICE, product.AvgCostPrice.ToCurrencyAndSymbolString()))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SOLD_BY_WEIGHT, String(product.IsSoldByWeight)))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_HIDE_LINE_IF_PRICE_IS_ZERO, String(product.PrintMode == ProductPrintMode.IfHasPrice)))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STOCK_CONTROL, String(product.StockControlMode)))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COSTPRICE_MODE, String(product.CostPriceMode)))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCT_ORIGIN, String(product.Origin)))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DATA_SHEET_TEXT, dataSheet.Text, dataSheet.ImageId))
                .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SOLD_BY_SIZE_AND_COLOR, String(product.IsSoldBySizeAndColor)));

            // Sizes and colors come from the DTO, not from the product, and are listed only when
            // the product is sold by size and color.
            if (product.IsSoldBySizeAndColor)
            {
                res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SIZES));
                // The "\t{0}" format adds no newline, so all sizes share one line. For sizes S and
                // M this gives "\tS\tM", and the colors heading is appended to that same line.
                foreach (var size in dto.Sizes)
                {
                    res.AppendFormat("\t{0}", size.Name);
                }
                res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_COLORS));
                foreach (var color in dto.Colors)
                {
                    res.AppendFormat("\t{0}", color.Name);
                }
            }

            // The origin decides which extra fields are printed. Inventory needs StockUnit,
            // Purchase needs PurchaseUnit, RecipeAuto needs StockUnit and RecipeManual needs
            // ProductionUnit. Any other origin adds nothing here.
            switch (product.Origin)
            {
                case ProductOrigin.Inventory:
                    res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STOCK_UNIT, product.StockUnit.Name));
                    break;
                case ProductOrigin.Purchase:
                    res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PURCHASE_VAT, String(product.PurchaseVat)))
                        .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PURCHASE_UNIT, product.PurchaseUnit.Name));

                    res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_REGULAR_SUPPLIERS));
                    // Each supplier block spans several lines, and only its first line gets the
                    // leading tab added here.
                    foreach (var supplier in dto.Suppliers) res.AppendFormat("\t{0}", Details(supplier));
                    break;
                case ProductOrigin.RecipeAuto:
                    res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_RECIPE_COMPOSITION, String(product.Recipe)))
                       .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_STOCK_UNIT, product.StockUnit.Name))
                       .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ADJUST_INGREDIENTS, product.AdjustIngredientsOnSale));
                    break;
                case ProductOrigin.RecipeManual:
                    res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_RECIPE_MANUAL_COMPOSITION, String(product.Recipe)))
                       .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCTION_UNIT, product.ProductionUnit.Name));
                    break;
            }

            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CATEGORIES, product.CategorySummary));

            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCT_HAS_RESTRICTED_AVAILABILITY, String(product.HasRestrictedAvailability)));

            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCT_RESET_AVAILABILITY_QUANTITY, String(product.ResetAvailabilityQuantity)));

            // The first sale format is printed without a name heading and without the AskForAddins
            // line, unlike the formats that follow. A null preparation time or warning time is
            // printed as an empty string.
            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SALEABLE_AS_MAIN, String(saleFormats[0].SaleableAsMain)))
               .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SALEABLE_AS_ADDIN, String(saleFormats[0].SaleableAsAddin)))
               .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPARATION_TIME, saleFormats[0].PreparationTimeInMinutes?.ToString() ?? ""))
               .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPARATION_ADVISE_TIME, saleFormats[0].PreparationTimeWarningMinutes?.ToString() ?? ""));

            // The heading carries the number of addin roles, and the roles are then listed in the
            // same order.
            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ADDIN_ROLE, saleFormats[0].GetAddinRoles().Count()));
            foreach (var role in saleFormats[0].GetAddinRoles()) res.AppendFormat("\t{0}", Details(role));

            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCT_PRICES));
            foreach (var price in dto.SaleFormats[0].Prices)
            {
                // Each price line shows the price list name followed by the main, addin and menu
                // prices in {0:C} currency format, for example "\tRetail - 2.50/1.00/2.00/-".
                // These use the thread's current culture, not DEFAULT_LANGUAGE_CODE. The VAT
                // column shows "-" when there is no specific VAT or its Id is 0.
                res.AppendFormat("\t{0} - {1:C}/{2:C}/{3:C}/{4}", price.PriceListName, price.MainPrice, price.AddinPrice, price.MenuItemPrice, price.SpecificVat == null || price.SpecificVat.Id == 0 ? "-" : price.SpecificVat.Name).AppendLine();
            }

            // Every format after the first gets its own block, which adds the AskForAddins line
            // that the first format does not have.
            foreach (var format in saleFormats.Skip(1))
            {
                // The localized MSG_SALE_FORMAT text serves as the format string, with the format
                // name as {0}. No newline follows it, so the SaleableAsMain line starts on the
                // same line.
                res.AppendFormat(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SALE_FORMAT), format.Name)
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SALEABLE_AS_MAIN, String(format.SaleableAsMain)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SALEABLE_AS_ADDIN, String(format.SaleableAsAddin)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ASK_FOR_ADDINS, String(format.AskForAddins)))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPARATION_TIME, format.PreparationTimeInMinutes?.ToString() ?? ""))
                   .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPARATION_ADVISE_TIME, format.PreparationTimeWarningMinutes?.ToString() ?? ""));

                res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ADDIN_ROLE, format.GetAddinRoles().Count()));
                foreach (var role in format.GetAddinRoles()) res.AppendFormat("\t{0}", Details(role));

                res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCT_PRICES));
                // DTO formats are matched by comparing Name.DefaultValue with format.Name after
                // lowercasing and trimming, so "Large " matches "large". Single throws if no DTO
                // format matches or if more than one does.
                foreach (var price in dto.SaleFormats.Single(x => x.Name.DefaultValue.ToLower().Trim() == format.Name.ToLower().Trim()).Prices)
                {
                    res.AppendFormat("\t{0} - {1:C}/{2:C}/{3:C}/{4}", price.PriceListName, price.MainPrice, price.AddinPrice, price.MenuItemPrice, price.SpecificVat == null || price.SpecificVat.Id == 0 ? "-" : price.SpecificVat.Name).AppendLine();
                }
            }

            // The traceability section appears only when lot control is on, so its HasLotControl
            // line always prints true.
            if (product.HasLotControl)
            {
                res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TRACEABILITY));
                res.AppendFormat("\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_HAS_LOT_CONTROL, String(product.HasLotControl))).AppendLine();
                res.AppendFormat("\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_LOT_CONTROL_ON_SALE, String(product.HasLotControlOnSale))).AppendLine();
                res.AppendFormat("\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_GENERATE_AUTOMATIC_LOT, String(product.GenerateAutomaticLot))).AppendLine();
                if (product.GenerateAutomaticLot)
                {
                    // When a lot never expires, the line gets no trailing newline. The
                    // expiration-in-days line below does get one.
                    if (product.AutomaticLotNeverExpire)
                    {
                        res.AppendFormat("\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_AUTOMATIC_LOT_NEVER_EXPIRES));
                    }
                    else
                    {
                        res.AppendFormat("\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_AUTOMATIC_LOT_EXPIRATION_IN_DAYS, product.AutomaticLotExpirationInDays)).AppendLine();
                    }
                }
            }
            return res.ToString();
        }

        /// <summary>
        /// Writes a role's name, its max and min addin counts, and the description of its
        /// preparation type. It then writes the addin count and one tab-indented line per addin
        /// format, each rendered by the String helper.
        /// </summary>
        private static string Details(AddinRole role)
        {
            StringBuilder res = new StringBuilder();
            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, role.Name))
               .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MAX_ADDINS, role.Max))
               .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_MIN_ADDINS, role.Min))
               .AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PREPARATION_TYPE, role.UsePreparationType.GetDescription()));
            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_ADDINS, role.GetAddins().Count()));
            foreach (var format in role.GetAddins())
                res.AppendFormat("\t{0}", String(format)).AppendLine();

            return res.ToString();
        }

        /// <summary>
        /// Writes the supplier's fiscal name, then one "unit: reference" line per supplier
        /// reference, then each purchase condition as a group of double-tab-indented lines.
        /// </summary>
        private static string Details(RegularSupplierDTO supplier)
        {
            StringBuilder res = new StringBuilder();
            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_NAME, supplier.SupplierFiscalName));

            res.AppendFormat("\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUPPLIER_REFERENCES)).AppendLine();
            foreach (var reference in supplier.References)
            {
                res.AppendFormat("\t\t{0}: {1}", reference.UnitName, reference.SupplierReference).AppendLine();
            }

            res.AppendFormat("\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_SUPPLIER_PURCHASE_CONDITIONS)).AppendLine();
            foreach (var condition in supplier.Conditions)
            {
                // A null warehouse is shown as the all-warehouses text. That text is localized
                // through the Localize.Text overload that takes no language code.
                res.AppendFormat("\t\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_UNIT, condition.Unit.Name)).AppendLine()
                    .AppendFormat("\t\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_WAREHOUSE, condition.Warehouse != null ? condition.Warehouse.Name : Localize.Text(Msg.MSG_ALL_WAREHOUSES))).AppendLine()
                    .AppendFormat("\t\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_CASH_DISCOUNT, Currency.Symbol, condition.CashDiscount))
                    .AppendFormat("\t\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_DISCOUNT_PERCENTAGE, 100 * condition.DiscountPercentage)).AppendLine()
                    .AppendFormat("\t\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRICE, condition.Price)).AppendLine()
                    .AppendFormat("\t\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FROM, condition.From)).AppendLine()
                    .AppendFormat("\t\t{0}", Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_TO, condition.To)).AppendLine();
            }

            return res.ToString();
        }

        /// <summary>
        /// Writes the product-list heading, then each item's name on its own tab-indented line. An
        /// empty sequence yields only the heading.
        /// </summary>
        public static string Details(IEnumerable<SortableProductDTO> items)
        {
            StringBuilder res = new StringBuilder();
            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCT_LIST));
            foreach (var item in items)
            {
                res.Append("\t").AppendLine(item.Name);
            }
            return res.ToString();
        }

        /// <summary>
        /// Same layout as the product list, but under the offer-list heading.
        /// </summary>
        public static string Details(IEnumerable<OfferInListDTO> items)
        {
            StringBuilder res = new StringBuilder();
            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_OFFER_LIST));
            foreach (var item in items)
            {
                res.Append("\t").AppendLine(item.Name);
            }
            return res.ToString();
        }

        /// <summary>
        /// Each line shows an item's name and its quantity before and after the change.
        /// </summary>
        public static string Details(IEnumerable<ProductAvailabilityDTO> items)
        {
            StringBuilder res = new StringBuilder();
            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCT_AVAILABILITY_LIST));
            foreach (var item in items)
            {
                // A null quantity is shown as the infinite-availability text. Other quantities get
                // three decimals through "F3" in the current culture, so 2.5 becomes "2.500".
                var before = item.CurrentQuantity.HasValue ? item.CurrentQuantity.Value.ToString("F3") : Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INFINITE_PRODUCT_AVAILABILITY);
                var after = item.NewQuantity.HasValue ? item.NewQuantity.Value.ToString("F3") : Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_INFINITE_PRODUCT_AVAILABILITY);
                res.Append("\t").AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_PRODUCT_AVAILABILITY_ITEM, item.Name, before, after));
            }
            return res.ToString();
        }

        public static string Details(IEnumerable<SortableProductGroupDTO> items)
        {
            StringBuilder res = new StringBuilder();
            res.AppendLine(Localize.Text(DEFAULT_LANGUAGE_CODE, Msg.MSG_FAMILIES_AND_CATEGORIES));
            foreach (var item in items)
            {
                // Each entry is written as "TypeName: Name", so a family and a category with the
                // same name can still be told apart.
                res.Append("\t").Append(item.TypeName).Append(": ").AppendLine(item.Name);
            }
            return res.ToString();
        }

        #endregion
    }
}
