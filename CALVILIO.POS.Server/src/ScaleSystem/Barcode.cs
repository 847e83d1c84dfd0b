/*
 * Splits a numeric barcode of at least 12 digits starting with 2 or 3 into scale, PLU, ticket and
 * quantity fields, then turns them into units, weight, unit price and a catalogue product. Parse
 * returns null for input it rejects, and the instance methods read the substrings it stores: a 3
 * prefix means the five-digit field is a price, a 2 prefix means it is weight or units.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Server.ScaleSystem
{
   public class Barcode : IProductLookUpInfo
   {
      public bool IsTicket { get; set; }
      public bool HasPrice { get; set; }
      public string Scale { get; set; }
      public string Ticket { get; set; }
      public string WeightOrUnitsOrPrice { get; set; }
      public string PLU { get; set; }

      public int GetUnits()
      {
         // Priced barcodes count as one unit; otherwise the field is a count, so "00003" gives 3.
         return !HasPrice ? int.Parse(WeightOrUnitsOrPrice) : 1;
      }

      public decimal? GetUnitPrice(decimal? priceListPrice, bool useScalePrice)
      {
         // A barcode price wins; otherwise a null or zero list price becomes null instead of a
         // zero price.
         return HasPrice ? GetPriceFromString(WeightOrUnitsOrPrice) : (priceListPrice == null || priceListPrice == decimal.Zero ? null : priceListPrice);
      }

      public decimal GetWeight()
      {
         // Divides by 1000, so "01250" gives 1.25; priced barcodes return 1.
         return HasPrice ? decimal.One : decimal.Parse(WeightOrUnitsOrPrice)/1000;
      }

      public PricedProduct GetProduct(IProductRepository repository, int ticketId)
      {
         // Longest code first: scale "12" and PLU "3456" try "123456", then "23456", then "3456";
         // the first non-null lookup wins.
         var plus = new[] { Scale + PLU, Scale.Substring(1) + PLU, PLU };
         var product = repository.FindByPriceLookUpCode(plus[0], ticketId) ?? repository.FindByPriceLookUpCode(plus[1], ticketId) ?? repository.FindByPriceLookUpCode(plus[2], ticketId);
         Check.Ensure(product == null || product.SaleableAsMain, "El producto debe ser vendible como principal");
         return product;
      }

      public static Barcode Parse(string barcode)
      {
         if (barcode.Length < 12) return null;
         if (barcode.Any(x => !char.IsDigit(x))) return null;
         if (!barcode[0].IsIn('2', '3')) return null;

         // For "212345678901": Scale "12", PLU "3456", quantity "78901", Ticket "8901"; Ticket
         // overlaps the quantity field and characters past the twelfth are ignored.
         return new Barcode
         {
            HasPrice = barcode[0] == '3',
            IsTicket = barcode[0] == '2' && barcode.Substring(3, 5) == "00000",
            Ticket = barcode.Substring(8, 4),
            Scale = barcode.Substring(1, 2),
            PLU = barcode.Substring(3, 4),
            WeightOrUnitsOrPrice = barcode.Substring(7, 5),
         };
      }

      public static decimal GetPriceFromString(string priceString)
      {
         // Dots are removed, then the value is scaled by the currency's decimal digits; with two
         // digits "01250" gives 12.50.
         return decimal.Parse(priceString.Replace(".", "")) / (decimal)Math.Pow(10, Currency.DecimalDigits);
      }
   }
}
