/*
 * Declares a private nested holder inside the restaurant data loader, whose readonly fields each
 * pair one SaleFormat with a newly created Product. Every field is built the same way:
 * Localize.Text turns a Const key into text, that text names a new Product, and SaleFormat.Base
 * wraps the product into the field's value. All of this runs in the field initializers, so
 * creating one SaleFormats instance does every lookup and allocation at once, using whatever
 * localization state is current at that moment. RestaurantDataLoader's own code can then reach
 * each sale format by field name.
 */
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders {
    public partial class RestaurantDataLoader : DefaultDataLoader {

        /// <summary>
        /// Private and nested, so only RestaurantDataLoader's code can create it. Each new instance
        /// runs all the initializers again, so two instances hold different Product objects even
        /// for the same key. Code that needs the same Product in two places has to read both from
        /// one instance.
        /// </summary>
        private class SaleFormats {

            /// <summary>
            /// Evaluation runs inside out: the key is localized first, the string goes to the
            /// Product constructor, and only then does SaleFormat.Base receive the product. If any
            /// of these calls throws, the exception leaves the SaleFormats constructor and no
            /// instance is produced.
            /// </summary>
            public readonly SaleFormat JackDaniels = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_JACK_DANIELS_PRODUCT)));
            public readonly SaleFormat JB = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_JB_PRODUCT)));
            public readonly SaleFormat Talisker = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_TALISKER_PRODUCT)));
            /// <summary>
            /// Because the fields are readonly, the reference each one holds cannot be replaced
            /// after construction. That does not restrict whatever state the SaleFormat or Product
            /// objects themselves expose.
            /// </summary>
            public readonly SaleFormat Coke = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_COKE_PRODUCT)));
            public readonly SaleFormat Lemon = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_LEMON_PRODUCT)));
            public readonly SaleFormat Orange = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_ORANGE_PRODUCT)));
            public readonly SaleFormat DietCoke = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_DIET_COKE_PRODUCT)));
            public readonly SaleFormat ZeroCoke = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_ZERO_COKE_PRODUCT)));
            public readonly SaleFormat Sprite = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_SPRITE_PRODUCT)));
            public readonly SaleFormat Aquarius = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_AQUARIUS_PRODUCT)));
            public readonly SaleFormat Trina = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_TRINA_PRODUCT)));
            /// <summary>
            /// The displayed text comes from the Const key, not from the field name. Renaming a
            /// field leaves the product's name unchanged, while changing the key changes it.
            /// </summary>
            public readonly SaleFormat Duff = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_DUFF_PRODUCT)));
            public readonly SaleFormat Mahou = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MAHOU_PRODUCT)));
            public readonly SaleFormat GarrapataRoja = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_GARRAPATA_ROJA_PRODUCT)));
            /// <summary>
            /// Initializers run in the textual order of the fields, so products are created from
            /// top to bottom. No field here reads another, so reordering lines changes only the
            /// creation order, not any value.
            /// </summary>
            public readonly SaleFormat Burger = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_BURGER_PRODUCT)));
            public readonly SaleFormat DoubleBurger = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_DOUBLE_BURGER_PRODUCT)));
            public readonly SaleFormat Cheese = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CHEESE_PRODUCT)));
            public readonly SaleFormat Bacon = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_BACON_PRODUCT)));
            /// <summary>
            /// The text is captured once, when the instance is built, not on each read. Later
            /// changes to whatever Localize.Text consults do not alter these product names.
            /// </summary>
            public readonly SaleFormat Expresso = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_EXPRESSO_PRODUCT)));
            public readonly SaleFormat CoffeeWithMilk = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_COFFE_WITH_MILK_PRODUCT)));
            public readonly SaleFormat ShortCoffee = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_SHORT_COFFEE_PRODUCT)));
            public readonly SaleFormat CaffeineFreeCoffee = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CAFFEINE_FREE_COFFEE_PRODUCT)));
            public readonly SaleFormat Capuccino = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CAPUCCIONO_PRODUCT)));
            /// <summary>
            /// Every field builds its own new Product, so no two fields in this class share a
            /// Product object, even if two keys resolve to the same text.
            /// </summary>
            public readonly SaleFormat Doughnut = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_DOUGHNUT_PRODUCT)));
            public readonly SaleFormat Toast = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_TOAST_PRODUCT)));
            public readonly SaleFormat Croissant = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CROISSANT_PRODUCT)));
            public readonly SaleFormat Ensaimada = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_ENSAIMADA_PRODUCT)));
            public readonly SaleFormat Churro = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CHURRO_PRODUCT)));
            /// <summary>
            /// This class records no category, price or other attribute beyond the localized name
            /// passed to Product. A field's position in the list is the only grouping it has.
            /// </summary>
            public readonly SaleFormat MiscFood = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MISC_FOOD_PRODUCT)));
            public readonly SaleFormat MiscDrink = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MISC_DRINK_PRODUCT)));
            /// <summary>
            /// Adding an entry means adding a field with the same three-call pattern and a matching
            /// key in Const. A missing key is a missing member, so it fails at compile time rather
            /// than at run time.
            /// </summary>
            public readonly SaleFormat Callos = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CALLOS_PRODUCT)));
            public readonly SaleFormat Albondigas = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_ALBONDIGAS_PRODUCT)));
            public readonly SaleFormat Ensaladilla = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_ENSALADILLA_PRODUCT)));
            /// <summary>
            /// The underscore in names like this one carries no meaning to the code, and the field
            /// is built exactly like the others.
            /// </summary>
            public readonly SaleFormat Jamon_Serrano = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_JAMON_SERRANO_PRODUCT)));
            public readonly SaleFormat Jamon_Iberico = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_JAMON_IBERICO_PRODUCT)));
            public readonly SaleFormat Queso = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_QUESO_PRODUCT)));
            public readonly SaleFormat Lomo_Iberico = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_LOMO_IBERICO_PRODUCT)));
            public readonly SaleFormat Chorizo = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CHORIZO_PRODUCT)));
            public readonly SaleFormat Salchichon = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_SALCHICHON_PRODUCT)));
            /// <summary>
            /// These entries create Products separate from the similarly named ones above, and this
            /// class does not tie them together in any way.
            /// </summary>
            public readonly SaleFormat Media_Jamon_Serrano = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MEDIA_JAMON_SERRANO_PRODUCT)));
            public readonly SaleFormat Media_Jamon_Iberico = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MEDIA_JAMON_IBERICO_PRODUCT)));
            public readonly SaleFormat Media_Queso = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MEDIA_QUESO_PRODUCT)));
            public readonly SaleFormat Media_Lomo_Iberico = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MEDIA_LOMO_IBERICO_PRODUCT)));
            public readonly SaleFormat Media_Chorizo = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MEDIA_CHORIZO_PRODUCT)));
            /// <summary>
            /// The fields are public, but the type is private, so the whole set is reachable from
            /// RestaurantDataLoader and from nothing outside it.
            /// </summary>
            public readonly SaleFormat Bocadillo = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_BOCADILLO_PRODUCT)));
            public readonly SaleFormat Pepito_Ternera = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_PEPITO_TERNERA_PRODUCT)));
            public readonly SaleFormat Bocadillo_Tortilla = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_BOCADILLO_TORTILLA_PRODUCT)));
            public readonly SaleFormat Bocadillo_Lomo_Iberico = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_BOCADILLO_LOMO_IBERICO_PRODUCT)));
            public readonly SaleFormat Bocadillo_Calamares = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MEDIA_BOCADILLO_CALAMARES_PRODUCT)));
            public readonly SaleFormat Montado_Tortilla = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MONTADO_TORTILLA_PRODUCT)));
            public readonly SaleFormat Bocadillo_Jamon_Iberico = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_BOCADILLO_JAMON_IBERICO_PRODUCT)));
            public readonly SaleFormat Montado = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MONTADO_PRODUCT)));
            public readonly SaleFormat Montado_Jamon_iberico = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MONTADO_JAMON_IBERICO_PRODUCT)));
            public readonly SaleFormat Montado_Lomo_Iberico = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MONTADO_LOMO_IBERICO_PRODUCT)));
            public readonly SaleFormat Sandwich_Mixto = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MEDIA_SANDWICH_MIXTO_PRODUCT)));
            /// <summary>
            /// Constructing an instance allocates one Product and one SaleFormat per field. The
            /// cost therefore grows with the number of fields and is paid in full even if only a
            /// few are used.
            /// </summary>
            public readonly SaleFormat Pizza_Barbacoa = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_PIZZA_BARBACOA_PRODUCT)));
            public readonly SaleFormat Pizza_Carbonara = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_PIZZA_CARBONARA_PRODUCT)));
            public readonly SaleFormat Pizza_Tropical = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_PIZZA_TROPICAL_PRODUCT)));
            public readonly SaleFormat Pizza_Al_Gusto = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_PIZZA_AL_GUSTO_PRODUCT)));
            public readonly SaleFormat Aceitunas = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_ACEITUNAS_PRODUCT)));
            public readonly SaleFormat Anchoas = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_ANCHOAS_PRODUCT)));
            public readonly SaleFormat Cebolla = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CEBOLLA_PRODUCT)));
            /// <summary>
            /// Identifiers such as this one contain non-ASCII letters, which C# permits. The
            /// matching Const member must be spelled with the same characters for the code to
            /// compile.
            /// </summary>
            public readonly SaleFormat Champiñones = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CHAMPIÑONES_PRODUCT)));
            public readonly SaleFormat Mozarella = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MOZARELLA_PRODUCT)));
            public readonly SaleFormat Peperoni = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_PEPERONI_PRODUCT)));
            public readonly SaleFormat Pollo = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_POLLO_PRODUCT)));
            public readonly SaleFormat Piña = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_PIÑA_PRODUCT)));
            public readonly SaleFormat Pimiento = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_PIMIENTO_PRODUCT)));
            public readonly SaleFormat Ternera = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_TERNERA_PRODUCT)));
            /// <summary>
            /// Entries like this one are built through SaleFormat.Base like every other field, and
            /// nothing here sets them apart from the products above.
            /// </summary>
            public readonly SaleFormat Sin_Salsa = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_WITHOUT_SAUCE_PRODUCT)));
            public readonly SaleFormat Salsa_Tomate = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_TOMATO_SAUCE_PRODUCT)));
            public readonly SaleFormat Salsa_Carbonara = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CARBONARA_SAUCE_PRODUCT)));
            public readonly SaleFormat Salsa_Barbacoa = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_BARBACUE_SAUCE_PRODUCT)));
            /// <summary>
            /// The class ends with no constructor or methods, so the field initializers are the
            /// only code that runs when an instance is created.
            /// </summary>
            public readonly SaleFormat Masa_Clasica = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MASA_CLASICA_PRODUCT)));
            public readonly SaleFormat Masa_Fina = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MASA_FINA_PRODUCT)));
            public readonly SaleFormat Masa_Borde_Relleno = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MASA_BORDE_RELLENO_PRODUCT)));
        }
    }
}
