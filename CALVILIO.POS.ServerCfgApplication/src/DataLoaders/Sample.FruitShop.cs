/*
 * Builds a sample catalogue for a produce shop as one static property of the partial Sample class;
 * the family comments run from apples to cabbage. The getter fills only Families, with one
 * DataBuilder.Family chain per produce type, each followed by its .Product calls. Every product
 * gets a localized name, Color.WhiteSmoke and a decimal price. Unlike the clothing sample, no
 * sizes or colours are attached, so the family and product entries are the whole result. Every
 * read reruns the construction and returns a new SampleData.
 */
using System.Drawing;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class Sample
    {
        /// <summary>
        /// The attribute gets the text FRUITSHOP_DATA_BUILDER through nameof. The constant is
        /// spelled FRUITSHOP, while the product keys use FRUIT_SHOP, so a search for one spelling
        /// will not find the other.
        /// </summary>
        [LocalizableDescription(nameof(Const.FRUITSHOP_DATA_BUILDER))]
        public static SampleData FruitShop
        {
            // No field backs this property, so the array and every localized string below are
            // rebuilt on each access. Reading FruitShop repeatedly repeats every Localize.Text
            // call each time and yields separate objects.
            get
            {
                // Sizes and Colors are never assigned in this getter, so they keep whatever a
                // newly constructed SampleData holds. Code consuming this sample gets family and
                // product data only.
                var data = new SampleData();
                // Families appear in the order written, from the apples block to the cabbage
                // block, and nothing here sorts them. Every family uses Color.Yellow and every
                // product Color.WhiteSmoke, so only names and prices tell entries apart. Only the
                // kiwi and caqui blocks chain Discount50 after each product, and no block uses
                // Pack2x1. Many blocks, such as prickly pear, pomegranate and mango, hold a single
                // .Product and still need their own Family call. Prices range from 0.56m to 19m.
                // To add a product, insert another .Product before the comma that closes its
                // block; to add a family, append a new chain after a comma.
                data.Families = new[]
				{
                    // +++++++ Apples ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_APPLES_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_GOLDEN_EXTRA), Color.WhiteSmoke, 2.35m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_GOLDEN_VAN_VENOSTA), Color.WhiteSmoke, 2.9m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_GOLDEN_PRIMERA), Color.WhiteSmoke, 1.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_GOLDEN_SEGUNDA), Color.WhiteSmoke, 1.85m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_RED_CHIEF_1), Color.WhiteSmoke, 2.75m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_RED_CHIEF_2), Color.WhiteSmoke, 2.25m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_OREGON_1), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_ESPERIEGA), Color.WhiteSmoke, 2.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_REINETA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_GRANNY_SMITH), Color.WhiteSmoke, 2.9m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_ROYAL_GALA_1), Color.WhiteSmoke, 2.9m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_FUJI_1), Color.WhiteSmoke, 2.8m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_FUJI_2), Color.WhiteSmoke, 1.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANZANA_VERDE_DONCELLA), Color.WhiteSmoke, 2.99m),
        
                    // +++++++ Pears ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PEARS_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_BLANQUILLA_1), Color.WhiteSmoke, 2.95m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_CONFERENCIA_1), Color.WhiteSmoke, 2.6m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_CONFERENCIA_2), Color.WhiteSmoke, 1.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_ALEJANDRINA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_FLOR_INVIERNO), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_ERCOLINA_1), Color.WhiteSmoke, 2.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_ERCOLINA_2), Color.WhiteSmoke, 1.6m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_TENDRAL), Color.WhiteSmoke, 1.14m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_PASSACRASANA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_ROMA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_LIMONERA), Color.WhiteSmoke, 2.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PERA_CASTELL), Color.WhiteSmoke, 4.5m),
        
                    // +++++++ Kiwis ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_KIWIS_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_KIWI_ZESPRI), Color.WhiteSmoke, 4.99m).Discount50()
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_KIWI_1), Color.WhiteSmoke, 3.25m).Discount50()
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_KIWI_GOLD), Color.WhiteSmoke, 6.5m).Discount50(),
        
                    // +++++++ Caquis ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CAQUIS_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CAQUI_PERSIMON), Color.WhiteSmoke, 5.5m).Discount50()
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CAQUI_CESTA), Color.WhiteSmoke, 2.5m).Discount50()
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CAQUI_SHARONI), Color.WhiteSmoke, 3.75m).Discount50(),
        
                    // +++++++ Grapes ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_GRAPES_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_UVA_MOSCATEL), Color.WhiteSmoke, 3.90m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_UVA_MOSCATEL_TERRENO), Color.WhiteSmoke, 1.25m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_UVA_ROSETTI), Color.WhiteSmoke, 2.25m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_UVA_MOSCATEL_2), Color.WhiteSmoke, 0.56m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_UVA_VICTORIA), Color.WhiteSmoke, 4.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_UVA_DOMINGA), Color.WhiteSmoke, 2.6m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_UVA_RED_GLOBE), Color.WhiteSmoke, 4.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_UVA_NEGRA), Color.WhiteSmoke, 1.5m),
        
                    // +++++++ Prickly pears ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PRICKLY_PEAR_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PRICKLY_PEAR), Color.WhiteSmoke, 5m),
        
                    // +++++++ Bananas ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_BANANA_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PLATANO_EXTRA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PLATANO_1), Color.WhiteSmoke, 1.25m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_BANANA), Color.WhiteSmoke, 1.6m),
        
                    // +++++++ Pomegranate ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_POMEGRANATE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_POMEGRANATE), Color.WhiteSmoke, 2.99m),
        
                    // +++++++ Custard apple ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CUSTARD_APPLE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CUSTARD_APPLE_1), Color.WhiteSmoke, 4.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CUSTARD_APPLE_2), Color.WhiteSmoke, 1.02m),
        
                    // +++++++ Custard squash ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CUSTARD_SQUASH_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CUSTARD_SQUASH), Color.WhiteSmoke, 6.25m),
        
                    // +++++++ Quince ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_QUINCE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_QUINCE), Color.WhiteSmoke, 2.25m),
        
                    // +++++++ Peach ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PEACH_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MELOCOTON_AMARILLO_1), Color.WhiteSmoke, 7.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MELOCOTON_AMARILLO_2), Color.WhiteSmoke, 2m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MELOCOTON_PAVIA_1), Color.WhiteSmoke, 3.75m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MELOCOTON_PAVIA_2), Color.WhiteSmoke, 1.55m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MELOCOTON_ROJO), Color.WhiteSmoke, 1.49m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MELOCOTON_BLANCO), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MELOCOTON_CALANDA), Color.WhiteSmoke, 4.5m),

                    // +++++++ Medlar ++++++
                    DataBuilder.Family (Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MEDLAR_FAMILY), Color.Yellow)
                    .Product (Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_NISPERO_1), Color.WhiteSmoke, 3.99m),
        
                    // +++++++ Melon ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MELON_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_WATER_MELON_BRUÑO), Color.WhiteSmoke, 11m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_WATER_MELON_AZUCAR), Color.WhiteSmoke, 9m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_WATER_MELON_BOLLO), Color.WhiteSmoke, 10m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_WATER_MELON_AMARILLO), Color.WhiteSmoke, 6m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_WATER_MELON_GALIA), Color.WhiteSmoke, 0.79m),

                    // +++++++ Apricot ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_APRICOT_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_APRICOT_1), Color.WhiteSmoke, 5.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_APRICOT_2), Color.WhiteSmoke, 3.85m),

                    // +++++++ Cherry ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CHERRY_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CEREZAS_1), Color.WhiteSmoke, 6.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CEREZAS_2), Color.WhiteSmoke, 5.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PICOTA), Color.WhiteSmoke, 4.5m),

                    // +++++++ Strawberry ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_STRAWBERRY_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_FRESONES_GRANEL), Color.WhiteSmoke, 3.75m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_FRESA_CAJA_2_KG), Color.WhiteSmoke, 7m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_FRESAS_2), Color.WhiteSmoke, 0.76m),

                    // +++++++ Pineapple ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PINEAPPLE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PIÑA_COSTA_MARFIL), Color.WhiteSmoke, 2.25m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PIÑA_DEL_MONTE), Color.WhiteSmoke, 6m),
        
                    // +++++++ Watermelon ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_WATER_MELON_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_SANDIA), Color.WhiteSmoke, 0.71m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_SANDIA_SIN_PEPITAS), Color.WhiteSmoke, 7.5m),
        
                    // +++++++ Mango ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANGO_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANGO), Color.WhiteSmoke, 1.99m),
        
                    // +++++++ Papaya ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PAPAYA_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PAPAYA), Color.WhiteSmoke, 2.10m),

                    // +++++++ Plum ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PLUM_FAMILIES), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CIRUELA_FRESA), Color.WhiteSmoke, 2.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CIRUELA_CLAUDIA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CIRUELA_PRUNA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CIRUELA_PRESIDENT), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CIRUELA_SON_GOLD), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CIRUELA_ROJA), Color.WhiteSmoke, 4.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CIRUELA_AMARILLA), Color.WhiteSmoke, 5.5m),
        
                    // +++++++ Nectarine ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_NECTARINE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_NECTARINA_AMARILLA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_NECTARINA_BLANCA), Color.WhiteSmoke, 2.75m),

                    // +++++++ Saturn's peach ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_SATURN_PEACH_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PARAGUAYOS), Color.WhiteSmoke, 4.75m),

                    // +++++++ Potatoes ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_POTATOES_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PATATA_BLANCA), Color.WhiteSmoke, 0.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PATATA_ROJA), Color.WhiteSmoke, 0.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PATATA_LAVADA), Color.WhiteSmoke, 1.25m),

                    // +++++++ Asparagus ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ASPARAGUS_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ESPARRAGOS_FINOS), Color.WhiteSmoke, 1.75m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ESPARRAGOS_GORDOS), Color.WhiteSmoke, 3.75m),
        
                    // +++++++ Avocado pear ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_AVOCADO_PEAR_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_AGUACATES), Color.WhiteSmoke, 1.05m),
        
                    // +++++++ Sweet patatoes ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_SWEET_POTATO_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_BONIATOS), Color.WhiteSmoke, 2.1m),
        
                    // +++++++ Onion ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ONION_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CEBOLLA_SECA), Color.WhiteSmoke, 1.2m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CEBOLLA_DULCE), Color.WhiteSmoke, 2.7m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CEBOLLA_MORADA), Color.WhiteSmoke, 1.75m),
        
                    // +++++++ Carrot ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CARROT_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ZANAHORIA), Color.WhiteSmoke, 1.45m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ZANAHORIA_MANOJO), Color.WhiteSmoke, 1.9m),
        
                    // +++++++ Aubergine ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_AUBERGINE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_BERENJENA_MORADA), Color.WhiteSmoke, 2.1m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_BERENJENA_RAYADA), Color.WhiteSmoke, 2.25m),

                    // +++++++ Cucumber ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CUCUMBER_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PEPINO_ESPAÑOL), Color.WhiteSmoke, 1.99m),
        
                    // +++++++ Mushroom ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MUSHROOM_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CHAMPIÑONES), Color.WhiteSmoke, 3.75m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_SETAS_CARDO), Color.WhiteSmoke, 3.9m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_REBOLLONES), Color.WhiteSmoke, 19m),
        
                    // +++++++ Pepper ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PEPPER_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PIMIENTO_VERDE), Color.WhiteSmoke, 2.8m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PIMIENTO_ROJO), Color.WhiteSmoke, 4.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PIMIENTO_ROJO_2), Color.WhiteSmoke, 1.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PIMIENTO_ITALIANO), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PIMIENTO_PADRON), Color.WhiteSmoke, 5.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_PIMIENTO_PICANTE), Color.WhiteSmoke, 1.81m),
        
                    // +++++++ Courgette ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_COURGETTE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CALABACIN_VERDE), Color.WhiteSmoke, 2.25m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CALABACIN_BLANCO), Color.WhiteSmoke, 2.1m),
        
                    // +++++++ Tomato ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATO_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_ENSALADA), Color.WhiteSmoke, 2.6m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_DANIELA), Color.WhiteSmoke, 2.65m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_PERA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_RAMA), Color.WhiteSmoke, 2.65m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_VALENCIANO), Color.WhiteSmoke, 4.1m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_RAF_1), Color.WhiteSmoke, 5.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_RAF_2), Color.WhiteSmoke, 3.75m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_CHERRY), Color.WhiteSmoke, 5.25m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_KUMATO), Color.WhiteSmoke, 3.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_RAF_PATA_NEGRA), Color.WhiteSmoke, 8.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_TOMATE_SECO), Color.WhiteSmoke, 12m),
        
                    // +++++++ Orange ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ORANGE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_NARANJA_EXTRA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_NARANJA_SANGUINA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_NARANJA_MESA), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_NARANJA_ZUMO), Color.WhiteSmoke, 1.8m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_NARANJA_VALENCIAS), Color.WhiteSmoke, 1.07m),
        
                    // +++++++ Lemon ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_LEMON_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_LIMONES), Color.WhiteSmoke, 1.9m),
        
                    // +++++++ Grapefruit ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_GRAPEFRUIT_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_POMELOS), Color.WhiteSmoke, 1.99m),
        
                    // +++++++ Clementine ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CLEMENTINE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CLEMENVILLA), Color.WhiteSmoke, 2.9m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_MANDARINAS), Color.WhiteSmoke, 1.99m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CLEMENTINAS_1), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CLEMENTINAS_2), Color.WhiteSmoke, 1.99m),
        
                    // +++++++ Artichoke ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ARTICHOKE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ALCACHOFAS), Color.WhiteSmoke, 2.5m),
        
                    // +++++++ Silver beet ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CHARD_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ACELGAS), Color.WhiteSmoke, 0.65m),
        
                    // +++++++ Spinach ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ESPINACH_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_ESPINACAS), Color.WhiteSmoke, 0.95m),
        
                    // +++++++ Radish ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_RADISH_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_RABANITOS), Color.WhiteSmoke, 0.6m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_RABANOS), Color.WhiteSmoke, 0.6m),
        
                    // +++++++ Lettuce ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_LETTUCE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_LECHUGA_ROMANA), Color.WhiteSmoke, 1.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_LECHUGA_ICEBERG), Color.WhiteSmoke, 1.95m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_COGOLLOS), Color.WhiteSmoke, 1.55m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_LECHUGA_HOJA_ROBLE), Color.WhiteSmoke, 1.65m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CORAZONES_LECHUGA), Color.WhiteSmoke, 2.5m),
        
                    // +++++++ Cabbage ++++++
                    DataBuilder.Family(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_CABBAGE_FAMILY), Color.Yellow)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_COLIFLOR), Color.WhiteSmoke, 4.8m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_COL_COCIDO), Color.WhiteSmoke, 2.5m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_COL_MORADA), Color.WhiteSmoke, 1.07m)
                    .Product(Localize.Text(Const.FRUIT_SHOP_DATA_LOADER_BROCOLI), Color.WhiteSmoke, 4.5m)
                };

                // Callers get only family and product data from this sample. FashionStore, by
                // contrast, also fills Sizes and Colors and attaches them to products before
                // returning.
                return data;
            }
        }
    }
}
