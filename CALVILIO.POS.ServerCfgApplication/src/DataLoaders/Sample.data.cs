/*
 * Builds a sample catalogue for a household and shoe-care shop as DrugStore, one static property
 * of the partial Sample class. The getter assigns only Families. Each block starts with
 * DataBuilder.Family and adds products through .Product calls taking a localized name, Color.White
 * and a decimal price. All families share Color.Yellow. The toilet-paper block chains Pack2x1
 * after each product and the kitchen-paper block chains Discount50. Each read builds a new
 * SampleData.
 */
using System.Drawing;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class Sample
    {
        /// <summary>
        /// Via nameof, the attribute receives DRUGSTORE_DATA_BUILDER as identifier text. The
        /// property's own name, DrugStore, is not what gets passed.
        /// </summary>
        [LocalizableDescription(nameof(Const.DRUGSTORE_DATA_BUILDER))]
        public static SampleData DrugStore
        {
            // The getter has no cache behind it. Each access rebuilds the whole array and repeats
            // every Localize.Text lookup, so callers should keep the result if they need one
            // stable instance.
            get
            {
                // Sizes and Colors are not set in this getter, so the returned object carries
                // families and products only.
                var data = new SampleData();
                // Blocks run air fresheners, toilet paper, kitchen paper, serviettes, footwear
                // templates, brushes, footwear cleaning, detergent and cleaning cloths, in that
                // array order. Prices have up to two decimals, such as 14.09m and 10.55m in the
                // detergent block, and the m suffix keeps them exact. The blank line inside the
                // detergent chain is only spacing: the chain continues to the comma after its last
                // product. Blocks end with a comma after their final .Product, .Pack2x1 or
                // .Discount50 call, so a new product goes before that comma.
                data.Families = new[]
                {
                    // +++++++ Air fresheners ++++++
                    DataBuilder.Family(Localize.Text(Const.DRUGSTORE_DATA_LOADER_AIR_FRESHENER_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_BRISE_MARINE), Color.White, 4.45m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_BRISE_RELAXING_ZEN), Color.White, 4.45m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_BRISE_LAVANDA), Color.White, 4.45m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_BRISE_PINO), Color.White, 4.45m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_ROYAL_AMBREE_LEGRAIN), Color.White, 7.9m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_AIR_QUICK_AQUA_NENUCO), Color.White, 2.6m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_OUST_FRESCOR_HIGIENICO), Color.White, 3.25m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_AMBIPUR_CAR_AQUA), Color.White, 5.1m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_AMBIPUR_CAR_FOR_HER), Color.White, 5.1m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_AMBIPUR_3_EVOLUTION_NEVADA_DESSERT), Color.White, 4.25m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_AMBIPUR_3_EVOLUTION_JAPAN_RITUALS), Color.White, 4.25m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_AMBIPUR_ELEGANCE_BOUQUET), Color.White, 3.35m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_BRISE_SENSE), Color.White, 4.25m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_BRISE_UN_TOQUE_LAVANDA), Color.White, 3.6m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_BRISE_UN_TOQUE_MARINE), Color.White, 3.6m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_AIR_QUICK_DECOSPHERE_MANGO), Color.White, 5.25m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_IBA_SANAGA_MANZANA), Color.White, 4.18m),
                    // +++++++ ToiletPaper ++++++
                    DataBuilder.Family(Localize.Text(Const.DRUGSTORE_DATA_LOADER_TOILET_PAPER_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_SCOTTEX_NORMAL_32_ROLLOS), Color.White, 9.75m).Pack2x1()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_SCOTTEX_NORMAL_24_ROLLOS), Color.White, 8.0m).Pack2x1()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_SCOTTEX_NORMAL_18_ROLLOS), Color.White, 6.15m).Pack2x1()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_SCOTTEX_NORMAL_12_ROLLOS), Color.White, 3.15m).Pack2x1()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_SCOTTEX_ACOLCHADO_9_ROLLOS), Color.White, 4.3m).Pack2x1()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_RENOVA_GREEN_12_ROLLOS), Color.White, 4.5m).Pack2x1()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_RENOVA_PERFUMADO_12_ROLLOS), Color.White, 4.95m).Pack2x1()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_FOXY_SUPERSOFT_12_ROLLOS), Color.White, 5.4m).Pack2x1()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_FOXY_SEDA_6_ROLLOS), Color.White, 1.95m).Pack2x1(),
                    // +++++++ Kitchen Paper ++++++
                    DataBuilder.Family(Localize.Text(Const.DRUGSTORE_DATA_LOADER_KICTHEN_PAPER_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_SCOTTEX_DECORADO_6_ROLLOS), Color.White, 3.3m).Discount50()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_SCOTTEX_MEGA_TRIPLE_3_ROLLOS), Color.White, 3.5m).Discount50()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_RENOVA_GREEN_XXL_2_ROLLOS), Color.White, 1.5m).Discount50()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_RENOVA_GREEN_GIGANTE_1_ROLLO), Color.White, 3.5m).Discount50()
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_FOXY_CARTAPAGLIA_ESCPECIAL_FRITOS_2_ROLLOS), Color.White, 1.5m).Discount50(),
                    // +++++++ Servietten ++++++
                    DataBuilder.Family(Localize.Text(Const.DRUGSTORE_DATA_LOADER_SERVIETTE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_SCOTTEX_BICOLOR_128_UDS), Color.White, 2.0m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_RENOVA_ART_DE_LA_TABLE_100_UDS), Color.White, 1.0m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_RENOVA_GREEN_ECOLOGICAS_90_UDS), Color.White, 1.25m)
                    .Product(Localize.Text(Const.DRUGSTORE_DATA_LOADER_FOXY_TUTTIDI_ESCOCESA_80_UDS), Color.White, 0.8m),
                    // ++++++ Footwear templates ++++++
                    DataBuilder.Family( Localize.Text( Const.DRUGSTORE_DATA_LOADER_FOOTWEAR_TEMPLATES ), Color.Yellow )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_CODYFER_CALZADOR_METALICO ), Color.White, 1.8m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_CODYFER_PLANTILLA_BAYER ), Color.White, 2.75m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_CODYFER_PLANTILLA_NIÑOS ), Color.White, 2.55m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_CODYFER_ALMOHADILLA_SANDALIAS ), Color.White, 9.61m ),
                    // ++++++ Footwear brush ++++++
                    DataBuilder.Family( Localize.Text( Const.DRUGSTORE_DATA_LOADER_FOOTWEAR_BRUSH_FAMILY ), Color.Yellow )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_LEOPARDO_PROFESIONAL_PELO ), Color.White, 7.6m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_LEOPARDO_DIEZ ), Color.White, 4.75m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_LEOPARDO_DIEZ_BETUN ), Color.White, 3.6m ),
                    // ++++++ Footwear cleanliness ++++++
                    DataBuilder.Family( Localize.Text( Const.DRUGSTORE_DATA_LOADER_FOOTWEAR_CLEANLINESS_FAMILY), Color.Yellow )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KIWI_EXPRESS_NEGRO ), Color.White, 2.9m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KIWI_EXPRESS_MARRON ), Color.White, 2.9m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KIWI_EXPRESS_INCOLORA ), Color.White, 2.9m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_YAK_INCOLORA ), Color.White, 1.8m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_YAK_NEGRO ), Color.White, 1.8m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_YAK_MARRON ), Color.White, 1.8m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_GRASA_CABALLO_LATA_200_ML ), Color.White, 5.15m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BUFALO_NEUTRO_50_ML ), Color.White, 2.25m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BUFALO_MARRON_50_ML ), Color.White, 2.25m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BUFALO_NEGRO_50_ML ), Color.White, 2.25m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BUFALO_2_EN_1_NEGRO_50_ML ), Color.White, 2.9m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BUFALO_2_EN_1_MARRON_50_ML ), Color.White, 2.9m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BUFALO_2_EN_1_INCOLORO_50_ML ), Color.White, 2.9m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KIWI_NEGRO_50_ML ), Color.White, 2.45m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KIWI_MARRON_50_ML ), Color.White, 1.95m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KIWI_AZUL_50_ML ), Color.White, 1.95m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KIWI_INCOLORO_50_ML ), Color.White, 2.45m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KANFORT_BLANCO ), Color.White, 1.75m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KANFORT_NEGRO ), Color.White, 1.75m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BUFALO_ANTE_MARRON_SPRAY_250_ML ), Color.White, 6.2m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BUFALO_ANTE_NEGRO_SPRAY_250_ML ), Color.White, 6.2m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_KIWI_ANTE_50_ML_CON_APLICADOR ), Color.White, 2.75m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_CODIFER_TOALLITAS_LIMPIADORAS_35_UDS ), Color.White, 3.1m ),
                    // ++++++ Detergent ++++++
                    DataBuilder.Family( Localize.Text( Const.DRUGSTORE_DATA_LOADER_DETERGENT_FAMILY ), Color.Yellow )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_ARIEL_LIQUIDO_750_ML ), Color.White, 2.3m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_PARDO_PURO_NATURAL_3_PASTILLAS ), Color.White, 2.2m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_PARDO_JABON_COCO_3_PASTILLAS ), Color.White, 2.26m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_GIOR_CREAM_BOTELLA_750_ML ), Color.White, 3.19m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_OMINO_BLANCO_MARSELLA_250_G ), Color.White, 2.41m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_WIPP_EXPRESS_500_G ), Color.White, 2.04m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_WIPP_EXPRESS_GEL_AZUL_56_DOSIS ), Color.White, 9.39m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_WIPP_EXPRESS_CONCENTRADO_ACTIC_POWER_27_DOSIS ), Color.White, 9.37m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_SKIP_ALOE_VERA_22_DOSIS ), Color.White, 5.96m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_SKIP_PEQUEÑO_Y_PODEROSO_21_DOSIS ), Color.White, 5.54m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_NORIT_CONCENTRADO_40_DOSIS ), Color.White, 5.92m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_NORIT_CUIDADO_ROPA_OSCURA_40_DOSIS ), Color.White, 4.67m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_NORIT_CUIDADO_ROPA_CLARA_40_DOSIS ), Color.White, 4.67m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_NORIT_CUIDADO_ROPA_COLOR_40_DOSIS ), Color.White, 4.67m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_NORIT_CUIDADO_ROPA_SINTENTICA_40_DOSIS ), Color.White, 4.67m )

                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_ARIEL_ACTILIF_33_DOSIS ), Color.White, 9.15m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_ARIEL_EXCEL_GEL_CONCENTRADO_28_DOSIS ), Color.White, 10.55m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_MICOLOR_GEL_33_DOSIS ), Color.White, 9.37m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_MICOLOR_GEL_NEGRO_18_DOSIS ), Color.White, 4.71m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_OMINO_BLANCO_36_DOSIS ), Color.White, 9.43m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_OMINO_BLANCO_ALOE_VERA_36_DOSIS ), Color.White, 9.43m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_ARIEL_ACTILIFT_30_CACITOS ), Color.White, 10.32m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_ARIEL_30_CACITOS ), Color.White, 7.99m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_SKIP_POLVO_BLANCO_46_CACITOS ), Color.White, 14.09m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_WIPP_EXPRESS_MALETA_44_CACITOS ), Color.White, 13.57m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_COLON_101_MALETA_44_CACITOS ), Color.White, 13.4m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_COLON_MAX_2_BIOENZIMAS_26_CACITOS ), Color.White, 8.64m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_WOOLITE_A_MANO_1500_ML ), Color.White, 8.17m ),
                    // ++++++ Cleaning Cloth ++++++
                    DataBuilder.Family( Localize.Text( Const.DRUGSTORE_DATA_LOADER_CLEANING_CLOTH_FAMILY), Color.Yellow )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BAYECO_BAÑOS_Y_CRISTALES_1_UD ), Color.White, 5.7m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_LEIFHEIT_MICROFIBRA_VENTANAS_1_UD ), Color.White, 2.8m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_SPONTEX_ECOLOGICA_BAÑOS_Y_CRISTALES_1_UD ), Color.White, 3.1m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_VILEDA_1_UD ), Color.White, 2.15m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BALLERINA_NORMAL_1_UD ), Color.White, 1.3m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_BAYECO_ECOLOGICO_1_UD ), Color.White, 5.7m )
                    .Product( Localize.Text( Const.DRUGSTORE_DATA_LOADER_VILEDA_SUAVE_3_UD ), Color.White, 2.4m )
                };
                // The built object goes straight to the caller, and nothing is stored on Sample
                // for later reads.
                return data;
            }
        }
    }
}
