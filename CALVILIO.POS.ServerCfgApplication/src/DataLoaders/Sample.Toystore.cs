/*
 * Builds a sample catalogue for a toy shop as one static property of the partial Sample class. The
 * getter assigns Families only, using one DataBuilder.Family chain per toy line. Each line has its
 * own family colour and a run of .Product calls, each taking a localized name, Color.WhiteSmoke
 * and a decimal price. One block chains Pack2x1 after every product and another chains Discount50.
 * Each read builds a new SampleData and repeats every localization call.
 */
using System.Drawing;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class Sample
    {
        /// <summary>
        /// nameof turns the member's identifier into the attribute's string argument.
        /// TOYSTORE_DATA_BUILDER must therefore stay a member of Const for this to compile, and
        /// renaming it changes the text the attribute receives.
        /// </summary>
        [LocalizableDescription(nameof(Const.TOYSTORE_DATA_BUILDER))]
        public static SampleData Toystore
        {
            // The property has no backing storage, and the initialiser below runs on each read.
            // Two reads give two distinct objects, whose names match only if Localize.Text returns
            // the same text both times.
            get
            {
                // Only Families is set on this object before it is returned; Sizes and Colors are
                // left as the constructor leaves them.
                var data = new SampleData();
                // Unlike the other samples, families here get different colours: Yellow, Green,
                // Pink, DarkGray, Lime, DarkRed, Orange, Cyan, Beige, RosyBrown and PeachPuff, in
                // block order. Every product keeps Color.WhiteSmoke. The second block chains
                // Pack2x1 after all ten of its products, the sixth chains Discount50 after all
                // five, and no other block does either. Blank lines inside the seventh block only
                // group products visually. That chain runs unbroken to the comma after its last
                // .Product, so a comma placed at one of those gaps would not compile.
                data.Families = new[]
				{
					// +++++++ Friends Of The Forest ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_FRIENDS_OF_THE_FOREST_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ERIZO), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_RATITA), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CONEJO), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ARDILLA), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_LOBO), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_OSITA), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COCODRILA), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COCODRILO), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CERDITO), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CERDITA), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CORZO_MAX), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_TOTUGA_LOLA), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ZORRO_JOE), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CUERVO_FELIX), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ARDILLA_JACK), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CERDITO_NESTOR), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_VACA_CARLA), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_GALLO_COCO), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FAMILIA_VACA), Color.WhiteSmoke, 19.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FAMILIA_CONEJO), Color.WhiteSmoke, 19.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_EL_COMERCIO), Color.WhiteSmoke, 29.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_EL_COCHE), Color.WhiteSmoke, 29.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_LA_CARAVANA), Color.WhiteSmoke, 39.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_LA_CAVAÑA), Color.WhiteSmoke, 89.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COCODRILO_SAM), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_RINOCERONTE_YORO), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_LEON_TANAKA), Color.WhiteSmoke, 13.0m),
        
                    // +++++++ Autokit (Hot Wheels Vehicles) ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_AUTOKIT_FAMILY), Color.Green)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_SUPER_FERRY_FORT), Color.WhiteSmoke, 29.0m).Pack2x1()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PACK_1), Color.WhiteSmoke, 4.0m).Pack2x1()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PACK_2), Color.WhiteSmoke, 4.0m).Pack2x1()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PACK_3), Color.WhiteSmoke, 4.0m).Pack2x1()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PACK_4), Color.WhiteSmoke, 4.0m).Pack2x1()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PACK_5), Color.WhiteSmoke, 4.0m).Pack2x1()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PACK_6), Color.WhiteSmoke, 4.0m).Pack2x1()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PACK_7), Color.WhiteSmoke, 4.0m).Pack2x1()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PACK_8), Color.WhiteSmoke, 4.0m).Pack2x1()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_AVION_TRANSPORTE), Color.WhiteSmoke, 19.0m).Pack2x1(),

                    // +++++++ Barbie ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_BARBIE_FAMILY), Color.Pink)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASION_FEVEN_H0866), Color.WhiteSmoke, 18.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASION_FEVEN_H0867), Color.WhiteSmoke, 18.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASION_FEVEN_H0868), Color.WhiteSmoke, 18.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASION_FEVEN_H0869), Color.WhiteSmoke, 18.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASION_FEVEN_H0870), Color.WhiteSmoke, 18.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASION_FEVEN_H0871), Color.WhiteSmoke, 18.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASION_FEVEN_H0872), Color.WhiteSmoke, 18.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASION_FEVEN_H0873), Color.WhiteSmoke, 18.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_LANCHA_PISCINA), Color.WhiteSmoke, 34.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_DORMITORIO_MODA), Color.WhiteSmoke, 23.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COCINA_MODA), Color.WhiteSmoke, 27.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PELUQUERIA_PEINADOS_DIVERTIDOS), Color.WhiteSmoke, 27.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COCHE_VOLVO_HAPPY_FAMILY), Color.WhiteSmoke, 29.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CAFETERIA_PASTELERIA), Color.WhiteSmoke, 19.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ALAN_Y_RIAN_HAPPY_FAMILY), Color.WhiteSmoke, 28.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_DOCTORA_HAPPY_FAMILY), Color.WhiteSmoke, 28.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BARBIE_Y_SU_PERRITO), Color.WhiteSmoke, 26.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FRISKY_DOGS), Color.WhiteSmoke, 11.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BASKET_CATS), Color.WhiteSmoke, 11.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_TRENDY), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_CLASSIC), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_KEN), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_SUPER_COMPLEMENTOS_DE_MODA), Color.WhiteSmoke, 9.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COMBINA_MI_MODA), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_1), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_2), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_3), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_4), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_5), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_6), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_7), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_8), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_9), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_VAQUERA_10), Color.WhiteSmoke, 8.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MODA_FAVORITA), Color.WhiteSmoke, 3.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BEAT_STREET_WHITE_SKIRT), Color.WhiteSmoke, 9.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BEAT_STREET_BUTTERFLY), Color.WhiteSmoke, 9.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BEAT_STREET_SPORTY_STAR), Color.WhiteSmoke, 9.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BEAT_STREET_STARS), Color.WhiteSmoke, 9.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASHION_AVENUE_ROCK_STAR), Color.WhiteSmoke, 9.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASHION_FEVER_CLOSET_SUMMER), Color.WhiteSmoke, 15.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASHION_CLOSET_GREEN_SHIRT), Color.WhiteSmoke, 15.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FASHION_FEVER_CROPPED_JEAN), Color.WhiteSmoke, 10.0m),

                    // +++++++ Batman ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_BATMAN_FAMILY), Color.DarkGray)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BATMAN_ZIPLINE), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ROBIN_BATTLE_BOARD), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BATMAN_MARTIAL_ARTS), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BATMAN_BATTLE_ARMOR), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BATMAN_HYDRO_SUIT), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BATMAN_AND_NIGHTWING), Color.WhiteSmoke, 22.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BATMAN_AND_SUPERMAN), Color.WhiteSmoke, 20.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BATMOTO), Color.WhiteSmoke, 24.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_RAZOR_SKATE_ROBIN), Color.WhiteSmoke, 10.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_HEAT_SCAN_BATMAN), Color.WhiteSmoke, 10.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PUZZLE_BATMAN_2_X_500_PCS), Color.WhiteSmoke, 10.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PUZZLE_BATMAN_400_PCS), Color.WhiteSmoke, 12.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PUZZLE_BATMAN_1000_PCS), Color.WhiteSmoke, 8.0m),

                    // +++++++ Sports 2 ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_SPORTS_FAMILY), Color.Lime)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BATE_BEISBOL), Color.WhiteSmoke, 13.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_GOLF), Color.WhiteSmoke, 15.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_VOLLEY), Color.WhiteSmoke, 10.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BADMINTON), Color.WhiteSmoke, 13.0m),

                	// +++++++ Ghost Rider ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_GHOST_RIDER_FAMILY), Color.DarkRed)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_SCARECROW), Color.WhiteSmoke, 11.95m).Discount50()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CHAIN_ATTACK), Color.WhiteSmoke, 11.95m).Discount50()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FLAME_FIST), Color.WhiteSmoke, 11.95m).Discount50()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BLACK_HEART), Color.WhiteSmoke, 11.95m).Discount50()
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ELECTRONIC_FLAME_CYCLE), Color.WhiteSmoke, 23.95m).Discount50(),

                    // +++++++ Ghost Disney ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_GHOST_DISNEY_FAMILY), Color.Orange)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_AMIGUITO_TARRO_DE_MIEL), Color.WhiteSmoke, 22.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_WINNIE_SUAVE_TERCIOPELO), Color.WhiteSmoke, 22.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_POOH_JUEGOS_DIVERTIDOS), Color.WhiteSmoke, 15.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_TIGGER_COMIDITAS), Color.WhiteSmoke, 15.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_IGOR_DULCES_SUEÑOS), Color.WhiteSmoke, 15.0m)

                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_SIMBA), Color.WhiteSmoke, 5.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_DUMBO), Color.WhiteSmoke, 5.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MARIE), Color.WhiteSmoke, 5.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_VAGABUNDO), Color.WhiteSmoke, 5.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_LADY), Color.WhiteSmoke, 5.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BAMBI), Color.WhiteSmoke, 5.95m)

                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_WINNIE_THE_POOH), Color.WhiteSmoke, 8.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_IGOR), Color.WhiteSmoke, 8.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PIGLET), Color.WhiteSmoke, 8.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_HEFFALUMP), Color.WhiteSmoke, 9.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_SABIO), Color.WhiteSmoke, 8.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_GRUÑON), Color.WhiteSmoke, 8.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BONACHON), Color.WhiteSmoke, 8.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MOCOSO), Color.WhiteSmoke, 8.95m),

                    // +++++++ Hot Wheels ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_HOT_WEELS_FAMILY), Color.Cyan)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PACK_5_VEHICULOS), Color.WhiteSmoke, 6.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MANDIBULAS_EXTREMAS), Color.WhiteSmoke, 34.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PISTA_OCTOBLAST), Color.WhiteSmoke, 62.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PISTA_SUPER_LOOP), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PISTA_SUPER_JUMP), Color.WhiteSmoke, 14.0m),

                    // +++++++ Lord Of The Rings ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_LORD_OF_THE_RINGS_FAMILY), Color.Beige)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_STRIDER), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FRODO), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BOROMIR_WITH_BATTLE_ATTACK_ACTION), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PROLOGUE_EVEN_WARRIOR), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_TWILIGHT_RINGWRAITH), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_GALADRIEL), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_TWILIGHT_FRODO), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_HELMS_DEEP_ARAGORN), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_KING_THEODEN_IN_ARMOR), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_SMEAGOL), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_EOWYN), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_EOMER), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CROSSBOW_URUK_HAI), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_SARUMAN_THE_WHITE), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_JINETE_GANDALF), Color.WhiteSmoke, 35.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_JINETE_ARAGORN), Color.WhiteSmoke, 35.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ARAGORN_KING_OF_GONDOR), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_PIPIN_IN_ARMOR), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_LEGOLAS), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_HARADRIM_ARCHER), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MORGUL_LORD_WITCH_KING), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_THE_KING_OF_DEAD), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_FARAMIR), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MERRY), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_JINETE_LEGOLAS), Color.WhiteSmoke, 35.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ARAQUE_EN_AMON_HEN), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_URUK_HAIS), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_GUERREROS_DE_ROHAN), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ESPECTROS_DEL_ANILLO), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CAJA_LUJO_5_FIGURAS), Color.WhiteSmoke, 44.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_GOTHMOG), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MOUNT_DOOM_SAM), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_EYE_OF_SAURON), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MOUNT_DOOM_FRODO), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_LEGOLAS_DELUXE), Color.WhiteSmoke, 17.9m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ARAGORN_DELUXE), Color.WhiteSmoke, 17.9m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_KING_THEODEN_POSSESSED), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_GANDALF_BALROG_BATTLE), Color.WhiteSmoke, 11.95m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ARAGORN_BATTLE_ACTION), Color.WhiteSmoke, 11.95m),

                	// +++++++ Lego ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_LEGO_FAMILY), Color.RosyBrown)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CARRETILLA_ELEVADORA), Color.WhiteSmoke, 7.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MOTO_DE_MONTAÑA), Color.WhiteSmoke, 7.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BUGGY_DEL_DESIERTO), Color.WhiteSmoke, 18.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CAMION_BOMBEROS_AEROPUERTO), Color.WhiteSmoke, 12.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_HOSPITAL), Color.WhiteSmoke, 49.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COCHE_MEDICO), Color.WhiteSmoke, 5.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_HELICOPTERO_DE_RESCATE), Color.WhiteSmoke, 19.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COCHE_POLICIA), Color.WhiteSmoke, 5.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COMISARIA_POLICIA), Color.WhiteSmoke, 69.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_HELICOPTERO_INCENDIOS), Color.WhiteSmoke, 9.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CAMION_BOMBEROS), Color.WhiteSmoke, 14.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COCHE_BOMBEROS), Color.WhiteSmoke, 3.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_TRANSPORTE_PRISIONEROS), Color.WhiteSmoke, 9.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CAMION_Y_CARRETILLA_ELEVADORA), Color.WhiteSmoke, 23.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CATAPULTA_VIKINGA), Color.WhiteSmoke, 19.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_BARCO_VIKINGO), Color.WhiteSmoke, 64.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_TIE_INTERCEPTOR), Color.WhiteSmoke, 19.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_B_WING_FIGHTER), Color.WhiteSmoke, 34.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CARGUERO_JABBA), Color.WhiteSmoke, 89.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_IMPERIAL_DROPSHIP), Color.WhiteSmoke, 11.0m),

                    // +++++++ Joal ++++++
                    DataBuilder.Family(Localize.Text(Const.TOY_STORE_DATA_LOADER_JOAL_FAMILY), Color.PeachPuff)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ESCAVADORA_EC_200), Color.WhiteSmoke, 9.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_ESCAVADORA_VI070), Color.WhiteSmoke, 18.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MINI_ESCAVADORA_VI035), Color.WhiteSmoke, 17.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MINI_ESCAVADORA_SV100), Color.WhiteSmoke, 21.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CARRO_PERFORACION_ROC_F7), Color.WhiteSmoke, 22.0m)
                    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CAMION_GRUA), Color.WhiteSmoke, 29.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_DUMPER_175_RMS), Color.WhiteSmoke, 16.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_DUMPER_2060), Color.WhiteSmoke, 17.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_COMPACTADOR), Color.WhiteSmoke, 9.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_MOTOTRAILLA), Color.WhiteSmoke, 14.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_TRACTOR_CON_CADENAS), Color.WhiteSmoke, 13.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_TRACTOR_FORESTAL), Color.WhiteSmoke, 11.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_TRACTOR_CON_VOLQUETE), Color.WhiteSmoke, 13.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CAMION_XF_CABITA_ALTA), Color.WhiteSmoke, 20.0m)
				    .Product(Localize.Text(Const.TOY_STORE_DATA_LOADER_CAMION_MICHELIN), Color.WhiteSmoke, 20.0m)
                };
                // The object built by this read is returned. Like FruitShop, it reaches callers
                // without Sizes or Colors being assigned here, and nothing is cached for the next
                // read.
                return data;
            }
        }
    }
}
