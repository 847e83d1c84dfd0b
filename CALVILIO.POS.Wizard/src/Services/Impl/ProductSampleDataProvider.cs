/*
 * Builds a fixed, hard-coded catalogue of sample product families for the wizard and returns it as
 * a list of FamilyInfo objects. GetData is the only entry point. It creates fifteen families in a
 * set order, each with a major group, a localized family name, a code string, a color and a run of
 * ProductInfo entries. GetColor turns each hex color string into a Color along the way. Nothing is
 * kept between calls, so each call rebuilds every object and re-reads every localized text. Some
 * products list other products as addins, using their localized display names rather than object
 * references.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Wizard.ViewModel;
using Const = CALVILIO.POS.Common.Localization.Res.Const;

namespace CALVILIO.POS.Wizard.Services.Impl
{
	/// <summary>
	/// The class has no fields, so an instance carries no state between calls and all data lives
	/// inside GetData.
	/// </summary>
	public class ProductSampleDataProvider : IProductSampleDataProvider
	{
		/// <summary>
		/// Converts one color string from the table below into a Color. Strings are hexadecimal
		/// digits, optionally prefixed with "0x" or "#". Every call in this class passes the "0x"
		/// form, so a value such as "0xFFB0E0E6" reaches FromHtml unchanged.
		/// </summary>
		private static Color GetColor ( string color )
		{
			// Null or empty input never reaches the parser. It falls back to
			// Style.DefaultBackColor, so an entry without a color still gets one.
			if ( string.IsNullOrEmpty ( color ) )
				return Style.DefaultBackColor;

			// Bare digits get the "0x" prefix so they are read as a hexadecimal number: "FF8080"
			// becomes "0xFF8080". Only these two exact prefixes are checked, so any other text is
			// prefixed as well; for example, "Red" becomes "0xRed". A string starting with "#" is
			// passed on as it is.
			if ( ! color.StartsWith ( "0x" ) && ! color.StartsWith ( "#" ) )
				color = "0x" + color;

			// Nothing is validated or caught here. Malformed text is left to
			// ColorTranslator.FromHtml, and whatever it returns or throws goes straight back into
			// GetData.
			return ColorTranslator.FromHtml ( color );
		}

		/// <summary>
		/// Returns a newly built list of fifteen families holding 137 products in total, named by
		/// SAMPLE_DATA_PRODUCT1 to SAMPLE_DATA_PRODUCT137, each used once as a product name. Every
		/// text comes from Localize.Text at call time, so the result follows whatever language the
		/// localization layer is set to when GetData runs.
		/// </summary>
		public IList<FamilyInfo> GetData ( )
		{
			// Families are appended one at a time and the list is never sorted or deduplicated.
			// Its order is exactly the order of the Add calls below, FAMILY1 first and FAMILY15
			// last, and any consumer reading it by index depends on that order.
			List<FamilyInfo> result = new List<FamilyInfo> ( );

			// First family, in DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP with code "424", holds
			// PRODUCT1 to PRODUCT15. Each ProductInfo takes a localized name, a code string, two
			// flags, a color and an integer, which is 3 throughout this family. The first flag is
			// true for every product in the method. The second flag is true here for products 1 to
			// 7 and 10 to 12. Elsewhere it is true only for PRODUCT51 and PRODUCT55. Codes are not
			// unique: "440" appears twice and two products have an empty code.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY1 )
					   , "424"
					   , GetColor ( "0xFFFF8080" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), "132", true, true,  GetColor ( "0xFF800000" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), "206", true, true,  GetColor ( "0xFFB0E0E6" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), "205", true, true,  GetColor ( "0xFFB0E0E6" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), "135", true, true,  GetColor ( "0xFFB0E0E6" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), "440", true, true,  GetColor ( "0xFFB0E0E6" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), "440", true, true,  GetColor ( "0xFFB0E0E6" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT7 ), "472", true, true,  GetColor ( "0xFFB0E0E6" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT8 ), "349", true, false, GetColor ( "0xFFB0E0E6" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT9 ), "aquarius", true, false, GetColor ( "0xFFB0E0E6" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT10 ), "", true, true,  GetColor ( "0xFFFF0000" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), "478", true, true,  GetColor ( "0xFFFFFF00" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), "477", true, true,  GetColor ( "0xFFFF8000" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT13 ), "", true, false, GetColor ( "0xFF804000" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT14 ), "515", true, false, GetColor ( "0xFFB0E0E6" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT15 ), "047", true, false, GetColor ( "0xFF800000" ) , 3)
			) );

			// Second beverage family, code "086", with 12 products (PRODUCT16 to PRODUCT27), all
			// with the second flag false and the integer 3. The codes "084", "082" and "083" each
			// appear on two products, and five products have an empty code. Code strings therefore
			// cannot serve as a key for this data.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY2 )
					   , "086"
					   , GetColor ( "0xFF804000" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT16 ), "084", true, false, GetColor ( "0xFFB0E0E6" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT17 ), "082", true, false, GetColor ( "0xFFB0E0E6" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT18 ), "083", true, false, GetColor ( "0xFFB0E0E6" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT19 ), "159", true, false, GetColor ( "0xFFB0E0E6" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT20 ), "", true, false, GetColor ( "0xFFFF0000" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT21 ), "084", true, false, GetColor ( "0xFFB0E0E6" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT22 ), "082", true, false, GetColor ( "0xFFB0E0E6" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT23 ), "083", true, false, GetColor ( "0xFFB0E0E6" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT24 ), "", true, false, GetColor ( "0xFF80FF80" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT25 ), "", true, false, GetColor ( "0xFFFFFF80" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT26 ), "", true, false, GetColor ( "0xFFFF8040" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT27 ), "", true, false, GetColor ( "0xFF00FF80" ) , 3 )
			) );

			// Third beverage family, code "111", with five products (PRODUCT28 to PRODUCT32). From
			// here the integer is 4 rather than 3, and the codes mix digit strings with plain
			// words.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY3 )
					   , "111"
					   , GetColor ( "0xFFFFFF00" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT28 ), "Cana", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT29 ), "108", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT30 ), "321", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT31 ), "320", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT32 ), "Mixta", true, false, GetColor ( "0xFFB0E0E6" ) , 4 )
			) );

			// Fourth beverage family, with 18 products (PRODUCT33 to PRODUCT50), all using 4. Its
			// own code "copavino" is also the code of its first product, so family codes and
			// product codes are drawn from the same strings and can coincide. PRODUCT36 to
			// PRODUCT50 have empty codes.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY4 )
					   , "copavino"
					   , GetColor ( "0xFF800000" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT33 ), "copavino", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT34 ), "vinoblanco", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT35 ), "Vinorosado", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT36 ), "", true, false, GetColor ( "0xFF804040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT37 ), "", true, false, GetColor ( "0xFF804040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT38 ), "", true, false, GetColor ( "0xFF804040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT39 ), "", true, false, GetColor ( "0xFF804040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT40 ), "", true, false, GetColor ( "0xFF804000" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT41 ), "", true, false, GetColor ( "0xFF800040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT42 ), "", true, false, GetColor ( "0xFF808040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT43 ), "", true, false, GetColor ( "0xFF808040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT44 ), "", true, false, GetColor ( "0xFF808040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT45 ), "", true, false, GetColor ( "0xFF808040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT46 ), "", true, false, GetColor ( "0xFF808040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT47 ), "", true, false, GetColor ( "0xFF808040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT48 ), "", true, false, GetColor ( "0xFF808040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT49 ), "", true, false, GetColor ( "0xFF808040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT50 ), "", true, false, GetColor ( "0xFF808040" ) , 4 )
			) );

			// Fifth beverage family, code "509", with seven products (PRODUCT51 to PRODUCT57)
			// using the integer 3. PRODUCT51 and PRODUCT55 are the only products outside the first
			// family whose second flag is true. PRODUCT55's localized name is reused as the last
			// entry of the nine-name addin list in the seventh and eighth families.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
				   , Localize.Text ( Const.SAMPLE_DATA_FAMILY5 )
				   , "509"
				   , GetColor ( "0xFF00FF80" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT51 ), "512", true, true, GetColor ( "0xFFFF8040" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT52 ), "", true, false, GetColor ( "0xFFFF8080" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT53 ), "", true, false, GetColor ( "0xFFFFFF00" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT54 ), "511", true, false, GetColor ( "0xFFFF0000" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ), "", true, true, GetColor ( "0xFFC0C0C0" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT56 ), "", true, false, GetColor ( "0xFF808080" ) , 3),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT57 ), "", true, false, GetColor ( "0xFFFFFFFF" ) , 3)
			) );

			// Sixth beverage family, code "309", with 19 products (PRODUCT58 to PRODUCT76), all
			// using 4. Addins first appear here, set through an object initializer after
			// construction. PRODUCT68 gets PRODUCT1's name, and PRODUCT70 gets PRODUCT3's and
			// PRODUCT6's names. Addins are plain strings from Localize.Text on the same constants
			// used for the first family, so they line up with those products only while both sides
			// resolve to the same text. There is no object link between them.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY6 )
					   , "309"
					   , GetColor ( "0xFFFF80FF" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT58 ), "", true, false, GetColor ( "0xFFFFFFFF" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT59 ), "", true, false, GetColor ( "0xFF804040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT60 ), "", true, false, GetColor ( "0xFF80FF00" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT61 ), "", true, false, GetColor ( "0xFF800040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT62 ), "", true, false, GetColor ( "0xFF808000" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT63 ), "", true, false, GetColor ( "0xFF808000" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT64 ), "", true, false, GetColor ( "0xFF808000" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT65 ), "", true, false, GetColor ( "0xFF808000" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT66 ), "", true, false, GetColor ( "0xFF808000" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT67 ), "", true, false, GetColor ( "0xFF008080" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT68 ), "395", true, false, GetColor ( "0xFFC0C0C0" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT69 ), "", true, false, GetColor ( "0xFFFFFFFF" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT70 ), "330", true, false, GetColor ( "0xFFC0C0C0" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ) , Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT71 ), "331", true, false, GetColor ( "0xFF800000" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT72 ), "", true, false, GetColor ( "0xFF804040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT73 ), "", true, false, GetColor ( "0xFF804040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT74 ), "", true, false, GetColor ( "0xFF804040" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT75 ), "", true, false, GetColor ( "0xFF80FFFF" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT76 ), "", true, false, GetColor ( "0xFF0080FF" ) , 4 )
			) );

			// Seventh beverage family, code "037", with 11 products (PRODUCT77 to PRODUCT87).
			// PRODUCT78 to PRODUCT83 each get their own array of the same nine addin names:
			// PRODUCT1 to PRODUCT6, PRODUCT11, PRODUCT12 and PRODUCT55. The arrays are separate
			// instances, so changing the list means editing every copy. PRODUCT77 and PRODUCT84 to
			// PRODUCT87 have no addins set here.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY7 )
					   , "037"
					   , GetColor ( "0xFF808000" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT77 ), "503", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT78 ), "275", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ) , Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ) , Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ) , Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ) , Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ) , Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ) , Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ) , Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ) , Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT79 ), "031", true, false, GetColor ( "0xFFB0E0E6" ), 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT80 ), "170", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT81 ), "pipers", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT82 ), "276", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT83 ), "Whitelabel", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT84 ), "cardhu", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT85 ), "268", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT86 ), "chivas", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT87 ), "blacklabel", true, false, GetColor ( "0xFFB0E0E6" ) , 4 )
			) );

			// Eighth beverage family, code "081", with eight products (PRODUCT88 to PRODUCT95).
			// PRODUCT88 to PRODUCT93 carry the same nine-name addin list as the seventh family,
			// again as separate arrays, while PRODUCT94 and PRODUCT95 have none. PRODUCT94 is the
			// only product here with an empty code and with a color other than 0xFFB0E0E6.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY8 )
					   , "081"
					   , GetColor ( "0xFF0080C0" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT88 ), "080", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT89 ), "pampero", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT90 ), "brugal", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT91 ), "244", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT92 ), "negrita", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT93 ), "026", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ) {
							Addins = new [ ] { Localize.Text ( Const.SAMPLE_DATA_PRODUCT1 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT2 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT3 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT4 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT5 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT6 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT11 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT12 ), Localize.Text ( Const.SAMPLE_DATA_PRODUCT55 ) }
					   },
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT94 ), "", true, false, GetColor ( "0xFF804000" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT95 ), "Barceloanejo", true, false, GetColor ( "0xFFB0E0E6" ) , 4 )
			) );

			// Ninth beverage family, code "296", with four products (PRODUCT96 to PRODUCT99), all
			// sharing the color 0xFFB0E0E6 and the integer 4, and none with addins.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY9 )
					   , "296"
					   , GetColor ( "0xFFC0C0C0" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT96 ), "297", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT97 ), "039", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT98 ), "gordons", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT99 ), "bombay" , true, false, GetColor ( "0xFFB0E0E6" ) , 4 )
			) );

			// Tenth beverage family, code "018", with three products (PRODUCT100 to PRODUCT102),
			// using the same color and integer as the ninth. It closes the first run of beverage
			// families; the next three use the food major group.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY10 )
					   , "018"
					   , GetColor ( "0xFF80FFFF" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT100 ), "Eristoff", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT101 ), "Smirnoff", true, false, GetColor ( "0xFFB0E0E6" ) , 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT102 ), "003", true, false, GetColor ( "0xFFB0E0E6" ) , 4 )
			) );

			// First family in DEFAULT_DATA_LOADER_FOOD_MAJOR_GROUP, code "229", with three
			// products (PRODUCT103 to PRODUCT105). It is the only family whose products do not
			// share one integer value: PRODUCT104 has 4, while the other two have 3.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_FOOD_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY11 )
					   , "229"
					   , GetColor ( "0xFFB0E0E6" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT103 ), "202", true, false, GetColor ( "0xFFB0E0E6" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT104 ), "455", true, false, GetColor ( "0xFFB0E0E6" ), 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT105 ), "239", true, false, GetColor ( "0xFFB0E0E6" ), 3 )
			) );

			// Second food family, code "056", with 11 products (PRODUCT106 to PRODUCT116), all
			// using 3. PRODUCT111 also carries the code "056", matching the family's own code, and
			// seven of the products have empty codes.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_FOOD_MAJOR_GROUP )
					   , Localize.Text ( Const.SAMPLE_DATA_FAMILY12 )
					   , "056"
					   , GetColor ( "0xFFB0E0E6" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT106 ), "", true, false, GetColor ( "0xFFFF8040" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT107 ), "", true, false, GetColor ( "0xFFFFFF80" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT108 ), "", true, false, GetColor ( "0xFFFF8040" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT109 ), "054", true, false, GetColor ( "0xFFFF8040" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT110 ), "", true, false, GetColor ( "0xFFFFFF80" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT111 ), "056", true, false, GetColor ( "0xFFFF8040" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT112 ), "", true, false, GetColor ( "0xFFFFFF80" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT113 ), "", true, false, GetColor ( "0xFFFF8040" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT114 ), "", true, false, GetColor ( "0xFFFFFF80" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT115 ), "437", true, false, GetColor ( "0xFFFF8080" ) , 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT116 ), "055", true, false, GetColor ( "0xFFFF8040" ), 3 )
			) );

			// Third food family, code "023", with 14 products (PRODUCT117 to PRODUCT130). Every
			// one has an empty code and the integer 3. The first nine use color 0xFFFF8040 and the
			// last five use 0xFFFFFF80.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_FOOD_MAJOR_GROUP )
				   , Localize.Text ( Const.SAMPLE_DATA_FAMILY13 )
				   , "023"
				   , GetColor ( "0xFFB0E0E6" ) ,
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT117 ), "", true, false, GetColor ( "0xFFFF8040" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT118 ), "", true, false, GetColor ( "0xFFFF8040" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT119 ), "", true, false, GetColor ( "0xFFFF8040" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT120 ), "", true, false, GetColor ( "0xFFFF8040" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT121 ), "", true, false, GetColor ( "0xFFFF8040" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT122 ), "", true, false, GetColor ( "0xFFFF8040" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT123 ), "", true, false, GetColor ( "0xFFFF8040" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT124 ), "", true, false, GetColor ( "0xFFFF8040" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT125 ), "", true, false, GetColor ( "0xFFFF8040" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT126 ), "", true, false, GetColor ( "0xFFFFFF80" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT127 ), "", true, false, GetColor ( "0xFFFFFF80" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT128 ), "", true, false, GetColor ( "0xFFFFFF80" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT129 ), "", true, false, GetColor ( "0xFFFFFF80" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT130 ), "", true, false, GetColor ( "0xFFFFFF80" ), 3 )
			) );

			// A beverage family follows the food families, so the list is not grouped by major
			// group; a consumer that wants groups together has to sort or filter by the major
			// group text. It has code "422" and two products (PRODUCT131 and PRODUCT132) using 4.
			// The family and both products share the color 0xFFBACDE2.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP )
				   , Localize.Text ( Const.SAMPLE_DATA_FAMILY14 )
				   , "422"
				   , GetColor ( "0xFFBACDE2" ) , 
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT131 ), "179", true, false, GetColor ( "0xFFBACDE2" ), 4 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT132 ), "172", true, false, GetColor ( "0xFFBACDE2" ), 4 )
			) );

			// Last family, in the food major group, code "164", with five products (PRODUCT133 to
			// PRODUCT137) using 3 and the same color 0xFFBACDE2 as the family. PRODUCT137 is the
			// highest product constant used anywhere in the method.
			result.Add ( new FamilyInfo ( Localize.Text ( Const.DEFAULT_DATA_LOADER_FOOD_MAJOR_GROUP )
				   , Localize.Text ( Const.SAMPLE_DATA_FAMILY15 )
				   , "164"
				   , GetColor ( "0xFFBACDE2" ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT133 ), "060", true, false, GetColor ( "0xFFBACDE2" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT134 ), "177", true, false, GetColor ( "0xFFBACDE2" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT135 ), "468", true, false, GetColor ( "0xFFBACDE2" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT136 ), "469", true, false, GetColor ( "0xFFBACDE2" ), 3 ),
					   new ProductInfo ( Localize.Text ( Const.SAMPLE_DATA_PRODUCT137 ), "467", true, false, GetColor ( "0xFFBACDE2" ), 3 )
			) );

			// The caller receives a new List behind the IList interface. Adding or removing
			// entries in it does not affect later calls, which build a fresh list and fresh
			// objects again.
			return result;
		}
	}
}
