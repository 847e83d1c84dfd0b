/*
 * Builds a sample catalogue for a clothing shop as one static property of the partial Sample
 * class. The getter first lays out nine product families, each with localized names and fixed
 * decimal prices. It then defines four size lists and five colour groups and merges them into the
 * catalogue-wide Sizes and Colors arrays. Finally it gives the products of the first eight
 * families one size list and one colour group each. That last step reaches families by array
 * index, so it depends on the order of the family blocks. System.Linq is imported for Concat,
 * Distinct, orderby and ToArray.
 */
using System.Drawing;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class Sample
    {
        /// <summary>
        /// nameof passes the identifier text FASHIONSTORE_DATA_BUILDER to the attribute, not the
        /// member's value. Renaming the constant therefore changes the string the attribute
        /// carries, and removing it stops this line compiling.
        /// </summary>
        [LocalizableDescription(nameof(Const.FASHIONSTORE_DATA_BUILDER))]
        public static SampleData FashionStore
        {
            // All the work happens inside this getter, with no backing field. Each read reruns
            // every Localize.Text and builder call and hands back a different object, so a caller
            // that needs one consistent instance should read it once and keep it.
            get
            {
                // A fresh container is filled below in the order Families, Sizes, Colors. The
                // per-product step at the end needs Families to be assigned first, because it
                // indexes into that array.
                var data = new SampleData();
                // Each element is a chain that starts with DataBuilder.Family and adds products
                // one .Product call at a time, each with a localized name, Color.White and a
                // decimal price. Positions matter: index 0 is the first block (T-shirts) and index
                // 8 is the last (jewels), and the SizesAndColors calls below pick families by
                // these numbers. The socks block chains Pack2x1 after every product and the jewels
                // block chains Discount50, and the chain continues on whatever those calls return.
                data.Families = new[]
                {
                    // +++++++ Ladies T-Shirts ++++++
                    DataBuilder.Family( Localize.Text( Const.FASHION_STORE_FAMILY_1 ), Color.Yellow )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_1 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_2 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_3 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_4 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_5 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_6 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_7 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_8 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_9 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_10 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_11 ), Color.White, 9.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_12 ), Color.White, 9.95m ),

                    // ++++++ Ladies Leggings ++++++
                    DataBuilder.Family( Localize.Text( Const.FASHION_STORE_FAMILY_2 ), Color.Yellow )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_13 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_14 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_15 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_16 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_17 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_18 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_19 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_20 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_21 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_22 ), Color.White, 14.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_23 ), Color.White, 14.95m ),

                    // ++++++ Ladies belts ++++++
                    DataBuilder.Family( Localize.Text( Const.FASHION_STORE_FAMILY_3 ), Color.Yellow )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_24 ), Color.White, 10.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_25 ), Color.White, 10.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_26 ), Color.White, 10.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_27 ), Color.White, 10.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_28 ), Color.White, 10.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_29 ), Color.White, 10.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_30 ), Color.White, 10.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_31 ), Color.White, 10.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_32 ), Color.White, 10.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_33 ), Color.White, 10.5m ),

                    // ++++++ Ladies jackets ++++++
                    DataBuilder.Family( Localize.Text( Const.FASHION_STORE_FAMILY_4 ), Color.Yellow )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_34 ), Color.White, 19.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_35 ), Color.White, 19.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_36 ), Color.White, 19.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_37 ), Color.White, 19.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_38 ), Color.White, 19.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_39 ), Color.White, 19.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_40 ), Color.White, 19.95m ),

                    // ++++++ Ladies hair bands ++++++
                    DataBuilder.Family( Localize.Text( Const.FASHION_STORE_FAMILY_5 ), Color.Yellow )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_41 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_42 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_43 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_44 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_45 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_46 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_47 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_48 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_49 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_50 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_51 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_52 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_53 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_54 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_55 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_56 ), Color.White, 7.5m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_57 ), Color.White, 7.5m ),

                    // ++++++ Ladies socks ++++++
                    DataBuilder.Family( Localize.Text( Const.FASHION_STORE_FAMILY_6 ), Color.Yellow )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_58 ), Color.White, 45.0m ).Pack2x1()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_59 ), Color.White, 45.0m ).Pack2x1()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_60 ), Color.White, 45.0m ).Pack2x1()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_61 ), Color.White, 45.0m ).Pack2x1()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_62 ), Color.White, 45.0m ).Pack2x1()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_63 ), Color.White, 45.0m ).Pack2x1()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_64 ), Color.White, 45.0m ).Pack2x1(),

                    // ++++++ Ladies bags ++++++
                    DataBuilder.Family( Localize.Text( Const.FASHION_STORE_FAMILY_7 ), Color.Yellow )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_65 ), Color.White, 35.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_66 ), Color.White, 35.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_67 ), Color.White, 35.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_68 ), Color.White, 35.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_69 ), Color.White, 35.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_70 ), Color.White, 35.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_71 ), Color.White, 35.95m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_72 ), Color.White, 35.95m ),

                    // ++++++ Ladies watches ++++++
                    DataBuilder.Family( Localize.Text( Const.FASHION_STORE_FAMILY_8 ), Color.Yellow )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_73 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_74 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_75 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_76 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_77 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_78 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_79 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_80 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_81 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_82 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_83 ), Color.White, 8.0m )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_84 ), Color.White, 8.0m ),

                    // ++++++ Ladies jewels ++++++
                    DataBuilder.Family( Localize.Text( Const.FASHION_STORE_FAMILY_9 ), Color.Yellow )
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_85 ), Color.White, 1.0m ).Discount50()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_86 ), Color.White, 2.0m ).Discount50()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_87 ), Color.White, 1.0m ).Discount50()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_88 ), Color.White, 1.0m ).Discount50()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_89 ), Color.White, 1.0m ).Discount50()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_90 ), Color.White, 2.0m ).Discount50()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_91 ), Color.White, 2.0m ).Discount50()
                    .Product( Localize.Text( Const.FASHION_STORE_PRODUCT_92 ), Color.White, 12.0m ).Discount50()
                };

                // Definim els patrons de colors i talles
                //
                string[] sgUnica = new string[] { Localize.Text( Const.FASHION_STORE_SIZE_1 ) };
                // Shoe-style numeric sizes run from 37 to 44. All of them are two-digit strings,
                // so the string ordering applied to Sizes below still leaves them in numeric
                // order.
                string[] sgZapatos = new string[] { "37", "38", "39", "40", "41", "42", "43", "44" };
                // Letter sizes are listed small to large here. After the string sort below they
                // appear in Sizes as L, M, S, XL, XS, XXL. The array handed to SizesAndColors is
                // not sorted, so it keeps the order written here.
                string[] sgSML = new string[] { "XS", "S", "M", "L", "XL", "XXL" };
                // Even numbers from 36 to 48 make up this list. Its values 38, 40, 42 and 44 also
                // appear in sgZapatos, which is why Distinct runs when the lists are merged.
                // Worked count: 1 + 8 + 6 + 7 = 22 entries become 18, as long as the single
                // localized size text matches none of the others.
                string[] sgFaldaPantalon = new string[] { "36", "38", "40", "42", "44", "46", "48" };

                // Definim el patró de talles a l'inventari
                //
                data.Sizes = (from x in sgUnica.Concat( sgZapatos ).Concat( sgSML ).Concat( sgFaldaPantalon ).Distinct()
                              orderby x
                              select x).ToArray();

                // Definim el patró de colors
                //
                var cgOscuros = new[]
				{
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_1), Color.Black),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_2), Color.Brown),
				};
                // cgFantasia holds five colours and is the group given to families 0, 1, 2 and 7
                // below. Its Red, Blue, Yellow and Pink reappear in other groups as separate
                // ColorData entries with their own name constants.
                var cgFantasia = new[]
				{
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_3), Color.Red),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_4), Color.Green),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_5), Color.Blue),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_6), Color.Yellow),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_7), Color.Pink),
				};
                // cgCaballero holds five colours and is used only by family 6. Its Black, Brown
                // and White are separate entries from the Black and Brown in cgOscuros and the
                // Black and White in cgVivos.
                var cgCaballero = new[]
				{
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_8), Color.Navy),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_9), Color.Black ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_10), Color.Gray ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_11), Color.Brown ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_12), Color.White ),
				};
                // cgPastel holds seven colours, the most of any group, and is used only by family
                // 3, together with the 36–48 numeric sizes.
                var cgPastel = new[]
				{
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_13), Color.Pink ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_14), Color.Salmon ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_15), Color.Orange ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_16), Color.Violet ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_17), Color.PeachPuff ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_18), Color.Yellow ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_19), Color.LimeGreen ),
				};
                // cgVivos holds four colours and is used only by family 4, paired with the letter
                // sizes.
                var cgVivos = new[]
				{
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_20), Color.Black ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_21), Color.Red ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_22), Color.Blue ),
                    new ColorData(Localize.Text(Const.FASHION_STORE_COLOR_23), Color.White ),
				};

                // All 2 + 5 + 5 + 7 + 4 = 23 group entries are concatenated and passed through
                // Distinct, which relies on ColorData's own equality. Whether repeated colours
                // such as Black collapse to one entry therefore depends on that type. The result
                // is sorted by Name, so its order follows the localized text rather than the
                // groups. The group arrays themselves stay unsorted, and they are what the
                // products receive.
                data.Colors = (from x in cgOscuros.Concat(cgFantasia).Concat(cgCaballero).Concat(cgPastel).Concat(cgVivos).Distinct()
                               orderby x.Name
                               select x).ToArray();

                // Definim el patró de colors i talles a cada producte
                //
                data.Families[0].Products.Each(x => x.SizesAndColors(sgSML, cgFantasia));
                // Index 1 (leggings block) gets the same letter sizes and colour group as index 0.
                // Both calls pass the very same sgSML and cgFantasia array instances, to each
                // other and to every product in both families.
                data.Families[1].Products.Each(x => x.SizesAndColors(sgSML, cgFantasia));
                // Index 2 (belts block) is paired with the shoe numbers 37–44 and cgFantasia.
                data.Families[2].Products.Each(x => x.SizesAndColors(sgZapatos, cgFantasia));
                // Index 3 (jackets block) takes the seven 36–48 numbers and the seven cgPastel
                // colours.
                data.Families[3].Products.Each(x => x.SizesAndColors(sgFaldaPantalon, cgPastel));
                // Index 4 (hair bands block) uses the six letter sizes with the four cgVivos
                // colours.
                data.Families[4].Products.Each(x => x.SizesAndColors(sgSML, cgVivos));
                // Index 5 (socks block, whose products also carry Pack2x1) takes the shoe numbers
                // and cgOscuros, which holds only Black and Brown.
                data.Families[5].Products.Each(x => x.SizesAndColors(sgZapatos, cgOscuros));
                // Index 6 (bags block) gets the 36–48 numbers and cgCaballero.
                data.Families[6].Products.Each(x => x.SizesAndColors(sgFaldaPantalon, cgCaballero));
                // Index 7 (watches block) gets sgUnica, a one-element list holding only the
                // localized single size, with cgFantasia. Index 8, the jewels block, is not passed
                // to SizesAndColors in these lines. Inserting or reordering family blocks above
                // shifts every one of these pairings, since nothing here checks which family sits
                // at each index.
                data.Families[7].Products.Each(x => x.SizesAndColors(sgUnica, cgFantasia));

                // The caller receives the object built by this read. No reference to it is kept on
                // Sample, so the next read starts over.
                return data;
            }
        }
    }
}
