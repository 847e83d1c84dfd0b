/*
 * NHibernate result transformer that turns each row of a projection query into a PricedProduct.
 * TransformTuple pairs each alias with its value in a dictionary, then reads every expected column
 * by name. It converts those values with helpers that map null and DBNull to null or Color.Empty.
 * From them it builds a Style and, when a VAT id is present, a Vat before calling the
 * PricedProduct constructor. TransformList hands the transformed list back unchanged. The query
 * must project every alias read here. A missing alias throws KeyNotFoundException, and
 * non-nullable columns must not come back null.
 */
using System;
using System.Collections.Generic;
using NHibernate.Transform;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using NHibernate;
using NHibernate.Util;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain;
using System.Collections;
using System.Drawing;
using Color = System.Drawing.Color;
using CALVILIO.POS.Infrastructure;
using log4net;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Persistence.Repositories
{
    internal class PricedProductResultTransformer : IResultTransformer
    {
        #region IResultTransformer Members

        /// <summary>
        /// Treats both a CLR null and DBNull.Value as no value. Anything else goes through
        /// Convert.ToDecimal.
        /// </summary>
        private static decimal? GetNullableDecimal(object obj) {
            if (obj != null && obj != DBNull.Value) {
                return Convert.ToDecimal(obj);
            }
            return null;
        }

        /// <summary>
        /// Same null and DBNull rule as GetNullableDecimal, converting with Convert.ToInt32.
        /// </summary>
        private static int? GetNullableInt(object obj) {
            if (obj != null && obj != DBNull.Value) {
                return Convert.ToInt32(obj);
            }
            return null;
        }

        /// <summary>
        /// Null or short values, including the empty string that Convert.ToString gives for DBNull,
        /// return Color.Empty. Only values of at least ten characters reach
        /// ColorTranslator.FromHtml, which throws on text it can't parse.
        /// </summary>
        private static Color GetColor(string hexValue) {
            if (hexValue == null || hexValue.Length < 10) {
                return Color.Empty;
            }
            return ColorTranslator.FromHtml(hexValue);
        }

        public object TransformTuple(object[] tuple, string[] aliases)
        {
            // Aliases and tuple values share positions, so index i pairs them. Dictionary.Add
            // throws if the query repeats an alias.
            var dict = new Dictionary<string, object>();

            for (int i=0; i< tuple.Length; i++)
            {
                dict.Add(aliases[i], tuple[i]);             
            }

            int id = Convert.ToInt32(dict["Id"]);
            string name = Convert.ToString(dict["Name"]);
            string family = Convert.ToString(dict["Family"]);
            string barcode = Convert.ToString(dict["Barcode"]);
            string styleText = Convert.ToString(dict["StyleText"]);
            // new Guid throws FormatException when the column is null or DBNull, because
            // Convert.ToString turns these into an empty string.
            Guid styleImageId = new Guid(Convert.ToString(dict["StyleImageId"]));
            Color styleBackColor = GetColor(Convert.ToString(dict["StyleBackColor"]));
            var style = new Style(styleText, styleBackColor, styleImageId);

            // Vat.Null is kept when VatId is null, and the rate, surcharge, name and enabled
            // columns are then never read. Any Vat built here is always of type IVA.
            var vat = Vat.Null;
            var vatId = GetNullableInt(dict["VatId"]);
            if (vatId.HasValue) {
                decimal vatRate = Convert.ToDecimal(dict["VatRate"]);
                decimal surchargeRate = Convert.ToDecimal(dict["SurchargeRate"]);
                string vatName = Convert.ToString(dict["VatName"]);
                bool enabled = Convert.ToBoolean(dict["VatEnabled"]);

                vat = new Vat(vatId.Value,
                    vatName, vatRate, surchargeRate, enabled, VatType.IVA);
            }

            // Only the three prices and the preparation type and order ids may be null. The other
            // numeric and boolean columns are converted directly and throw on DBNull.
            decimal? priceAsMain = GetNullableDecimal(dict["PriceAsMain"]);
            decimal? priceAsAddin = GetNullableDecimal(dict["PriceAsAddin"]);
            decimal? priceAsMenuItem = GetNullableDecimal(dict["PriceAsMenuItem"]);
            bool saleableAsMain = Convert.ToBoolean(dict["SaleableAsMain"]);
            bool saleableAsAddin = Convert.ToBoolean(dict["SaleableAsAddin"]);
            bool hasAddins = Convert.ToBoolean(dict["HasAddins"]);
            var preparationTypeId = GetNullableInt(dict["PreparationTypeId"]);
            var preparationOrderId = GetNullableInt(dict["PreparationOrderId"]);
            var priceListId = Convert.ToInt32(dict["PriceListId"]);
            bool isSoldByWeight = Convert.ToBoolean(dict["IsSoldByWeight"]);
            // The integer is cast to the enum without a range check, so an unknown value passes
            // through as a number. ProductOrigin below works the same way.
            var printMode = (ProductPrintMode)Convert.ToInt32(dict["PrintMode"]);

            int saleFormatId = Convert.ToInt32(dict["SaleFormatId"]);
            int saleFormatPriority = Convert.ToInt32(dict["SaleFormatPriority"]);
            bool hasMoreFormats = Convert.ToBoolean(dict["HasMoreFormats"]);
            string saleFormatName = Convert.ToString(dict["SaleFormatName"]);
            decimal saleFormatRatio = Convert.ToDecimal(dict["SaleFormatRatio"]);

            bool isMenu = Convert.ToBoolean(dict["IsMenu"]);
            bool requiresCouponCode = Convert.ToBoolean(dict["RequiresCouponCode"]);
            bool isAvailable = Convert.ToBoolean(dict["IsAvailable"]);
            bool askForPreparationNotes = Convert.ToBoolean(dict["AskForPreparationNotes"]);
            bool askForAddins = Convert.ToBoolean(dict["AskForAddins"]);
            
            var hasLotControlOnSale = Convert.ToBoolean(dict["HasLotControlOnSale"]);
            var adjustIngredientsOnSale = Convert.ToBoolean(dict["AdjustIngredientsOnSale"]);

            var productOrigin = (ProductOrigin)Convert.ToInt32(dict["ProductOrigin"]);
            var priceLookUpCode = Convert.ToString(dict["PriceLookUpCode"]);
            var isSoldBySizeAndColor = Convert.ToBoolean(dict["IsSoldBySizeAndColor"]);

            // Arguments are positional: the order here must follow the PricedProduct constructor,
            // and several adjacent bool and decimal? parameters would accept a swap silently.
            return new PricedProduct(id, name, family, saleFormatId, saleFormatPriority, saleFormatName, saleFormatRatio, hasMoreFormats, style, vat, priceAsMain, priceAsAddin, priceAsMenuItem,
                saleableAsMain, saleableAsAddin, hasAddins, preparationTypeId, preparationOrderId, priceListId, isSoldByWeight, printMode, askForPreparationNotes,
                isMenu, requiresCouponCode, isAvailable, askForAddins, barcode, hasLotControlOnSale, adjustIngredientsOnSale, isSoldBySizeAndColor, productOrigin, priceLookUpCode);
        }

        /// <summary>
        /// Rows are already PricedProduct instances from TransformTuple, so the list is returned as
        /// is.
        /// </summary>
        public IList TransformList(System.Collections.IList collection)
        {
            return collection;
        }

        #endregion
    }
}
