/*
 * Serves as an NHibernate result transformer that turns flat query rows, one per sale format and
 * price list, into ProductPriceForEditionDTOs. TransformTuple maps each tuple by alias into a DTO
 * holding a single price. TransformList then merges the DTOs that share a sale format id, orders
 * each merged price array by price list id, and sorts the results by sale format id. Every alias
 * read in TransformTuple must be present in the query, or the dictionary lookup throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using NHibernate.Transform;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProductPriceTransformer : IResultTransformer
    {
        public object TransformTuple(object[] tuple, string[] aliases)
        {
            // Aliases are paired with tuple values by position, and a repeated alias makes
            // Dictionary.Add throw.
            var row = new Dictionary<string, object>();
            for (var i = 0; i < tuple.Length; i++ )
            {
                row.Add(aliases[i], tuple[i]);
            }

            var productPriceDTO = new ProductPriceForEditionDTO
            {
                SaleFormatId = Convert.ToInt32(row["SaleFormatId"]),
                SaleFormatName = Convert.ToString(row["SaleFormatName"]),
                Family = Convert.ToString(row["Family"]),
                CategorySummary = Convert.ToString(row["CategorySummary"])
            };

            // Null price columns become null prices, and a VAT object is built only when VatId is
            // not null. Each tuple yields a one-element price array, which TransformList widens.
            productPriceDTO.Prices = new ProductPriceDTO
            {
                MainPrice = row["MainPrice"] != null ? Convert.ToDecimal(row["MainPrice"]) : (decimal?)null,
                AddinPrice = row["AddinPrice"] != null ? Convert.ToDecimal(row["AddinPrice"]) : (decimal?)null,
                MenuItemPrice = row["MenuItemPrice"] != null ? Convert.ToDecimal(row["MenuItemPrice"]) : (decimal?)null,
                PriceListId = Convert.ToInt32(row["PriceListId"]),
                PriceListName = Convert.ToString(row["PriceListName"]),
                PriceListTicketType = (TicketType)Convert.ToInt32(row["PriceListTicketType"]),
                SpecificVat = row["VatId"] != null ? new VatDTO
                                                     {
                                                         Enabled = Convert.ToBoolean(row["VatEnabled"]),
                                                         Id = Convert.ToInt32(row["VatId"]),
                                                         Name = Convert.ToString(row["VatName"]),
                                                         SurchargePercentage = Convert.ToDecimal(row["VatSurchageRate"]),
                                                         VatPercentage = Convert.ToDecimal(row["VatRate"])
                                                     } : null
            }.AsArray();

            return productPriceDTO;
        }

        public System.Collections.IList TransformList(System.Collections.IList collection)
        {
            // For example, tuples (format 5, list 2), (format 5, list 1) and (format 3, list 1)
            // become format 3 with one price, then format 5 with prices for list 1 and list 2.
            // Name, family and summary come from the first tuple in each group.
            var dtos = from object c in collection
                       select (ProductPriceForEditionDTO)c
                       into price
                       group price by price.SaleFormatId into g
                       select new ProductPriceForEditionDTO
                       {
                           SaleFormatId = g.Key,
                           SaleFormatName = g.First().SaleFormatName,
                           Family = g.First().Family,
                           CategorySummary = g.First().CategorySummary,
                           Prices = (from p in g
                                     from price in p.Prices
                                     orderby price.PriceListId 
                                     select price).ToArray()
                       }
                       into groupedPrices
                       orderby groupedPrices.SaleFormatId 
                       select groupedPrices;

            return dtos.ToList();
        }
    }
}
