/*
 * Fills the Barra, Salon and Terraza price lists with fixed figures and then persists them, as
 * part of the partial RestaurantDataLoader. The saleFormats and saleCenters members, shared with
 * the other parts of this class, supply each format's Id and cost and the sale center that owns
 * each PriceList. Every price argument is a decimal literal, an int literal or one of two int
 * locals, so no figure is computed from another at run time. The work ends with two
 * Session.SaveAll calls, lists first and sale centers second, each fed from its own
 * GetAll<SaleCenter> call. System.Linq supplies the Select and ToArray used to gather the lists
 * for the first save.
 */
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using NHibernate;
using System.Linq;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class RestaurantDataLoader : DefaultDataLoader
    {
        /// <summary>
        /// Sets the demo price of every sale format in the Barra, Salon and Terraza price lists,
        /// then saves the lists and their sale centers. Each call passes the format's Id, the
        /// AvgCostPrice it has at this moment, and a Prices value. Each area is set independently,
        /// so a format missing from one block has no price in that area. Every saleFormats and
        /// saleCenters member used here must already be loaded, or the property access fails.
        /// </summary>
        private void LoadPrices()
        {
            // azs is an int. Where it is passed to Prices it converts implicitly to the parameter
            // type, so in the Salon block it gives the same value as writing 1 directly.
            int azs = 1;
            // azt also converts implicitly, so each Salon soft drink that passes it gets 3 as its
            // first price, the same figure the Terraza block writes as 3.0m. Changing azt moves
            // every Salon line that uses it at once.
            int azt = 3;

            // One log entry marks the start of the whole load. Nothing is logged per area or per
            // item.
            Logger.Info("Cargando precios...");

            //SaleFormats barra
            saleCenters.Barra.PriceList.SetPrice(saleFormats.JackDaniels.Id,
                                                 saleFormats.JackDaniels.AvgCostPrice,
                                                 new Prices(6.0m, null, 0), null);

            // Barra spirits pass null as the second price and 0 as the third, the same shape as
            // the other plain drinks and dishes.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.JB.Id,
                                                 saleFormats.JB.AvgCostPrice,
                                                 new Prices(5.0m, null, 0), null);

            // Talisker is the dearest spirit in every area: 8.0m here, 10.0m in the Salon and
            // 11.0m on the Terraza. It rises 2.0m from Barra to Salon and 1.0m from Salon to
            // Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Talisker.Id,
                                                  saleFormats.Talisker.AvgCostPrice,
                                                  new Prices(8.0m, null, 0), null);

            // Barra soft drinks all use the same Prices(2.5m, 1, 0). A change to one of them is
            // usually made to all seven.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Coke.Id,
                                                 saleFormats.Coke.AvgCostPrice,
                                                 new Prices(2.5m, 1, 0), null);

            // Aquarius starts at the shared Barra soft-drink pair (2.5m, 1). Its Salon and Terraza
            // lines write their first prices directly instead of reading azt, so changing azt
            // leaves Aquarius as it is in every area.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Aquarius.Id,
                                                 saleFormats.Aquarius.AvgCostPrice,
                                                 new Prices(2.5m, 1, 0), null);

            // Trina has the same pair as Coke here. In the Salon its first price is 2.20m and on
            // the Terraza 3.0m. Its second price stays at 1 in all three areas, through azs in the
            // Salon and 1.0m on the Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Trina.Id,
                                                 saleFormats.Trina.AvgCostPrice,
                                                 new Prices(2.5m, 1, 0), null);

            // Lemon, Sprite, Orange, DietCoke and ZeroCoke match Coke in all three areas. Here
            // that is (2.5m, 1), in the Salon (azt, azs), which gives (3, 1), and on the Terraza
            // (3.0m, 2.0m).
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Lemon.Id,
                                                 saleFormats.Lemon.AvgCostPrice,
                                                 new Prices(2.5m, 1, 0), null);

            // Only the Id and AvgCostPrice differ from the line before. Each call builds its own
            // Prices value with new, so no two lines in this method share one Prices instance.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Sprite.Id,
                                                 saleFormats.Sprite.AvgCostPrice,
                                                 new Prices(2.5m, 1, 0), null);

            // No line in this method reads a price back from a PriceList. Each figure therefore
            // depends only on its own call, and moving a line within its block does not change the
            // value it passes.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Orange.Id,
                                                 saleFormats.Orange.AvgCostPrice,
                                                 new Prices(2.5m, 1, 0), null);

            // DietCoke and ZeroCoke are separate members with separate Ids. Each one needs its own
            // call in every block, even though its figures match Coke's.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.DietCoke.Id,
                                                 saleFormats.DietCoke.AvgCostPrice,
                                                 new Prices(2.5m, 1, 0), null);

            // ZeroCoke closes the Barra soft drinks. The lines that follow no longer use the 2.5m
            // pattern.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.ZeroCoke.Id,
                                                 saleFormats.ZeroCoke.AvgCostPrice,
                                                 new Prices(2.5m, 1, 0), null);

            // Ensaimada is 1.0m here, 1.75m in the Salon and 2.0m on the Terraza. That is a rise
            // of 0.75m and then 0.25m. The int literal 1 passed second converts to the parameter
            // type in the same way azs does.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Ensaimada.Id,
                                                 saleFormats.Ensaimada.AvgCostPrice,
                                                 new Prices(1.0m, 1, 0), null);

            // Churro passes the same figure for both prices. The pair rises by 0.20 per area: 0.20
            // at the Barra, 0.40 in the Salon and 0.60 on the Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Churro.Id,
                                                 saleFormats.Churro.AvgCostPrice,
                                                 new Prices(0.20m, 0.20m, 0), null);

            // Duff is 3.75m here, 4.0m in the Salon and 3.0m on the Terraza. Unlike the spirits,
            // its price does not climb steadily from area to area.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Duff.Id,
                                                 saleFormats.Duff.AvgCostPrice,
                                                 new Prices(3.75m, null, 0), null);

            // Mahou is the cheapest beer at the Barra, at 2.0m. It is 3.0m in both the Salon and
            // on the Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Mahou.Id,
                                                 saleFormats.Mahou.AvgCostPrice,
                                                 new Prices(2.0m, null, 0), null);

            // GarrapataRoja falls from area to area: 4.25m here, 4.0m in the Salon and 3.0m on the
            // Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.GarrapataRoja.Id,
                                                 saleFormats.GarrapataRoja.AvgCostPrice,
                                                 new Prices(4.25m, null, 0), null);

            //SaleFormats comida

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Burger.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(2.75m, null, 0), null);

            // DoubleBurger is always 0.50m above Burger: 3.25m against 2.75m here, 3.50m against
            // 3.0m in the Salon, and 5.50m against 5.0m on the Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.DoubleBurger.Id,
                                                 saleFormats.DoubleBurger.AvgCostPrice,
                                                 new Prices(3.25m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Pizza_Barbacoa.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(4.75m, null, 0), null);

            // All four pizzas share one first price per area: 4.75m here and 5.75m in both the
            // Salon and on the Terraza. A pizza price change touches four lines per area, twelve
            // in all.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Pizza_Carbonara.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(4.75m, null, 0), null);

            // Pizza_Tropical passes a first price with a null second price, like the other pizzas.
            // The extras that follow reverse this and pass null first and a figure second.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Pizza_Tropical.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(4.75m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Pizza_Al_Gusto.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(4.75m, null, 0), null);

            // Toppings and extras pass null as the first price and 0 as the second. Across the
            // three areas this block is identical, so a change here has to be repeated in the
            // Salon and Terraza blocks.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Cheese.Id,
                                                 saleFormats.Cheese.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            // Among the lines that pass null as the first price, only the three Masa_ lines pass a
            // second price other than 0. This holds in all three blocks.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Bacon.Id,
                                                 saleFormats.Bacon.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            // Aceitunas and the other extras each read their own AvgCostPrice. They differ from
            // Cheese only in the format they name.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Aceitunas.Id,
                                                 saleFormats.Aceitunas.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Cebolla.Id,
                                                 saleFormats.Cebolla.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            // Jamon_Serrano is the only extra with a first price, 4.0m. It also keeps the 0 second
            // price that the toppings have.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Jamon_Serrano.Id,
                                                 saleFormats.Jamon_Serrano.AvgCostPrice,
                                                 new Prices(4.0m, 0, 0), null);

            // Champiñones and Piña are ordinary C# identifiers with non-ASCII letters. They must
            // be written exactly as declared on saleFormats, or the line does not compile.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Champiñones.Id,
                                                 saleFormats.Champiñones.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Mozarella.Id,
                                                 saleFormats.Mozarella.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Peperoni.Id,
                                                 saleFormats.Peperoni.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Piña.Id,
                                                 saleFormats.Piña.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Pimiento.Id,
                                                 saleFormats.Pimiento.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Ternera.Id,
                                                 saleFormats.Ternera.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            // Pollo ends the run of eleven extras that pass (null, 0, 0). Jamon_Serrano sits
            // inside that run with its own 4.0m first price.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Pollo.Id,
                                                 saleFormats.Pollo.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            // The dough options differ only in the second price: 1 for Masa_Borde_Relleno, 0.50m
            // for Masa_Clasica and 0.25m for Masa_Fina. These figures are the same in all three
            // areas.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Masa_Borde_Relleno.Id,
                                                 saleFormats.Masa_Borde_Relleno.AvgCostPrice,
                                                 new Prices(null, 1, 0), null);

            // 0.50m is half of Masa_Borde_Relleno's 1 and twice Masa_Fina's 0.25m, so each of the
            // three dough lines is half the one before it.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Masa_Clasica.Id,
                                                 saleFormats.Masa_Clasica.AvgCostPrice,
                                                 new Prices(null, 0.50m, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Masa_Fina.Id,
                                                 saleFormats.Masa_Fina.AvgCostPrice,
                                                 new Prices(null, 0.25m, 0), null);

            // Sin_Salsa and the three Salsa_ lines all pass (null, 0, 0). They carry identical
            // Prices in all three areas.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Sin_Salsa.Id,
                                                 saleFormats.Sin_Salsa.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Salsa_Barbacoa.Id,
                                                 saleFormats.Salsa_Barbacoa.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Salsa_Carbonara.Id,
                                                 saleFormats.Salsa_Carbonara.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Salsa_Tomate.Id,
                                                 saleFormats.Salsa_Tomate.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            // Anchoas comes after the sauces but passes the same (null, 0, 0) as the other extras.
            // Its place in the block has no bearing on its value.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Anchoas.Id,
                                                 saleFormats.Anchoas.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            // Coffees and pastries use null as the second price, the same as other items sold on
            // their own. Most of them cost the same in every area. Croissant is the exception: it
            // is 1.5m in the Barra and Salon and 1.2m on the Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Expresso.Id,
                                                 saleFormats.Expresso.AvgCostPrice,
                                                 new Prices(1.20m, null, 0), null);

            // CoffeeWithMilk and CaffeineFreeCoffee share 1.3m in every area. Expresso is 1.20m
            // and ShortCoffee 1.25m, so the first four coffees lie within 0.10m of each other.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.CoffeeWithMilk.Id,
                                                 saleFormats.CoffeeWithMilk.AvgCostPrice,
                                                 new Prices(1.3m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.ShortCoffee.Id,
                                                 saleFormats.ShortCoffee.AvgCostPrice,
                                                 new Prices(1.25m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.CaffeineFreeCoffee.Id,
                                                 saleFormats.CaffeineFreeCoffee.AvgCostPrice,
                                                 new Prices(1.3m, null, 0), null);

            // Capuccino and Doughnut both cost 1.5m in all three areas. They are the dearest of
            // the coffee and pastry lines apart from the Barra and Salon Croissant, which is also
            // 1.5m.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Capuccino.Id,
                                                 saleFormats.Capuccino.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Doughnut.Id,
                                                 saleFormats.Doughnut.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            // Toast is 1.35m in all three areas, between ShortCoffee's 1.25m and Capuccino's 1.5m.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Toast.Id,
                                                 saleFormats.Toast.AvgCostPrice,
                                                 new Prices(1.35m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Croissant.Id,
                                                 saleFormats.Croissant.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            // From Bocadillo down to Media_Chorizo, every format that both the Barra and Salon
            // blocks price has the same figure in each of them.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Bocadillo.Id,
                                                 saleFormats.Bocadillo.AvgCostPrice,
                                                 new Prices(3.0m, null, 0), null);

            // Each Montado_ line costs half of its Bocadillo_ counterpart or more. Montado is 1.5m
            // against Bocadillo's 3.0m, Montado_Lomo_Iberico is 2.0m against 4.0m, and
            // Montado_Jamon_iberico is 2.75m against 4.5m.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Montado.Id,
                                                 saleFormats.Montado.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            // Pepito_Ternera is always 0.50m above a plain Bocadillo: 3.50m against 3.0m here and
            // in the Salon, and 3.7m against 3.2m on the Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Pepito_Ternera.Id,
                                                 saleFormats.Pepito_Ternera.AvgCostPrice,
                                                 new Prices(3.50m, null, 0), null);

            // Bocadillo_Tortilla matches plain Bocadillo at 3.0m, and Montado_Tortilla matches
            // plain Montado at 1.5m, both here and in the Salon.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Bocadillo_Tortilla.Id,
                                                 saleFormats.Bocadillo_Tortilla.AvgCostPrice,
                                                 new Prices(3.0m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Montado_Tortilla.Id,
                                                 saleFormats.Montado_Tortilla.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            // Bocadillo_Jamon_Iberico is the dearest sandwich at 4.5m, 0.5m above
            // Bocadillo_Lomo_Iberico. Both keep these figures in the Salon and take 0.2m more on
            // the Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Bocadillo_Jamon_Iberico.Id,
                                                 saleFormats.Bocadillo_Jamon_Iberico.AvgCostPrice,
                                                 new Prices(4.5m, null, 0), null);

            // C# names are case-sensitive, so this member is written Montado_Jamon_iberico exactly
            // as here, in all three blocks.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Montado_Jamon_iberico.Id,
                                                 saleFormats.Montado_Jamon_iberico.AvgCostPrice,
                                                 new Prices(2.75m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Bocadillo_Lomo_Iberico.Id,
                                                 saleFormats.Lomo_Iberico.AvgCostPrice,
                                                 new Prices(4.0m, null, 0), null);

            // Montado_Lomo_Iberico is 2.0m here and in the Salon and 2.2m on the Terraza.
            // Montado_Jamon_iberico rises by 0.25m there instead, from 2.75m to 3.0m.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Montado_Lomo_Iberico.Id,
                                                 saleFormats.Montado_Lomo_Iberico.AvgCostPrice,
                                                 new Prices(2.0m, null, 0), null);

            // Sandwich_Mixto is priced like a Montado: 1.5m here and in the Salon, and 1.7m on the
            // Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Sandwich_Mixto.Id,
                                                 saleFormats.Sandwich_Mixto.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            // Bocadillo_Calamares matches plain Bocadillo and Bocadillo_Tortilla: 3.0m at the
            // Barra and in the Salon, 3.2m on the Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Bocadillo_Calamares.Id,
                                                 saleFormats.Bocadillo_Calamares.AvgCostPrice,
                                                 new Prices(3.0m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Callos.Id,
                                                 saleFormats.Callos.AvgCostPrice,
                                                 new Prices(4.5m, null, 0), null);

            // Albondigas and Callos share 4.5m here, as do Queso and Bocadillo_Jamon_Iberico. Each
            // line holds its own literal, so changing one of them leaves the others as they are.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Albondigas.Id,
                                                 saleFormats.Albondigas.AvgCostPrice,
                                                 new Prices(4.5m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Ensaladilla.Id,
                                                 saleFormats.Ensaladilla.AvgCostPrice,
                                                 new Prices(4.0m, null, 0), null);

            // Jamon_Iberico is the dearest of the portion dishes, at 5.0m here and in the Salon
            // and 5.2m on the Terraza.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Jamon_Iberico.Id,
                                                 saleFormats.Jamon_Iberico.AvgCostPrice,
                                                 new Prices(5.0m, null, 0), null);

            // Queso at 4.5m pairs with Media_Queso at 2.50m, exactly half, here and in the Salon.
            // On the Terraza the pair is 4.7m and 2.7m, and half of 4.7 would be 2.35.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Queso.Id,
                                                 saleFormats.Queso.AvgCostPrice,
                                                 new Prices(4.5m, null, 0), null);

            // Lomo_Iberico at 4.75m pairs with Media_Lomo_Iberico at 2.75m, which is more than
            // half. On the Terraza both rise by 0.25m, to 5.0m and 3.0m.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Lomo_Iberico.Id,
                                                 saleFormats.Lomo_Iberico.AvgCostPrice,
                                                 new Prices(4.75m, null, 0), null);

            // Chorizo at 4.0m and Media_Chorizo at 2.0m are exactly half and whole here and in the
            // Salon. On the Terraza they are 4.2m and 2.2m.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Chorizo.Id,
                                                 saleFormats.Chorizo.AvgCostPrice,
                                                 new Prices(4.0m, null, 0), null);

            // Salchichon is set only in this Barra block. The Salon and Terraza blocks have no
            // line for it.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Salchichon.Id,
                                                 saleFormats.Salchichon.AvgCostPrice,
                                                 new Prices(4.0m, null, 0), null);

            // The Media_ items are smaller portions and are priced below their whole-portion
            // counterparts. For example, Media_Jamon_Iberico is 2.5m against 5.0m for
            // Jamon_Iberico in this area.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Media_Jamon_Serrano.Id,
                                                 saleFormats.Media_Jamon_Serrano.AvgCostPrice,
                                                 new Prices(2.0m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Media_Jamon_Iberico.Id,
                                                 saleFormats.Media_Jamon_Iberico.AvgCostPrice,
                                                 new Prices(2.5m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Media_Queso.Id,
                                                 saleFormats.Media_Queso.AvgCostPrice,
                                                 new Prices(2.50m, null, 0), null);

            saleCenters.Barra.PriceList.SetPrice(saleFormats.Media_Lomo_Iberico.Id,
                                                 saleFormats.Media_Lomo_Iberico.AvgCostPrice,
                                                 new Prices(2.75m, null, 0), null);

            // Media_Chorizo ends the Barra block. The Salon block that follows names almost the
            // same formats in nearly the same order, with Aquarius and Trina placed before Coke.
            saleCenters.Barra.PriceList.SetPrice(saleFormats.Media_Chorizo.Id,
                                                 saleFormats.Media_Chorizo.AvgCostPrice,
                                                 new Prices(2.0m, null, 0), null);

            //SaleFormats salon

            saleCenters.Salon.PriceList.SetPrice(saleFormats.JackDaniels.Id,
                                                 saleFormats.JackDaniels.AvgCostPrice,
                                                 new Prices(8.0m, null, 0), null);

            // The Salon spirits are 1.0m or 2.0m above the Barra: JB is 6.0m against 5.0m,
            // JackDaniels 8.0m against 6.0m, and Talisker 10.0m against 8.0m.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.JB.Id,
                                                 saleFormats.JB.AvgCostPrice,
                                                 new Prices(6.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Talisker.Id,
                                                 saleFormats.Talisker.AvgCostPrice,
                                                 new Prices(10.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Aquarius.Id,
                                                 saleFormats.Aquarius.AvgCostPrice,
                                                 new Prices(8.0m, 1.0m, 0), null);

            // Trina passes azs for the second price but writes its first price directly as 2.20m,
            // so changing azt does not affect it.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Trina.Id,
                                                 saleFormats.Trina.AvgCostPrice,
                                                 new Prices(2.20m, azs, 0), null);

            // From here, the Salon soft drinks take both prices from the locals: azt for the first
            // and azs for the second.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Coke.Id,
                                                 saleFormats.Coke.AvgCostPrice,
                                                 new Prices(azt, azs, 0), null);

            // Through azt and azs this line passes (3, 1). That is 0.5 above the Barra first price
            // of 2.5m, with the same second price.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Lemon.Id,
                                                 saleFormats.Lemon.AvgCostPrice,
                                                 new Prices(azt, azs, 0), null);

            // azt and azs are read at each call, and no line reassigns them. Every Salon line that
            // uses them therefore gets the same pair.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Sprite.Id,
                                                 saleFormats.Sprite.AvgCostPrice,
                                                 new Prices(azt, azs, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Orange.Id,
                                                 saleFormats.Orange.AvgCostPrice,
                                                 new Prices(azt, azs, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.DietCoke.Id,
                                                 saleFormats.DietCoke.AvgCostPrice,
                                                 new Prices(azt, azs, 0), null);

            // ZeroCoke is the last line that reads azt or azs. Neither local is used after this
            // point.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.ZeroCoke.Id,
                                                 saleFormats.ZeroCoke.AvgCostPrice,
                                                 new Prices(azt, azs, 0), null);

            // Ensaimada passes the same figure for both prices in the Salon and on the Terraza
            // (1.75m and 2.0m). At the Barra the two prices differ.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Ensaimada.Id,
                                                 saleFormats.Ensaimada.AvgCostPrice,
                                                 new Prices(1.75m, 1.75m, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Churro.Id,
                                                 saleFormats.Churro.AvgCostPrice,
                                                 new Prices(0.40m, 0.40m, 0), null);

            // Duff shares the top Salon beer price of 4.0m with GarrapataRoja, while Mahou is
            // 3.0m.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Duff.Id,
                                                 saleFormats.Duff.AvgCostPrice,
                                                 new Prices(4.0m, null, 0), null);

            // Mahou rises by 1.0m from its Barra price of 2.0m, the largest beer step between
            // those two areas. Duff rises by 0.25m and GarrapataRoja falls by 0.25m.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Mahou.Id,
                                                 saleFormats.Mahou.AvgCostPrice,
                                                 new Prices(3.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.GarrapataRoja.Id,
                                                 saleFormats.GarrapataRoja.AvgCostPrice,
                                                 new Prices(4.0m, null, 0), null);

            //SaleFormats comida

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Burger.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(3.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.DoubleBurger.Id,
                                                 saleFormats.DoubleBurger.AvgCostPrice,
                                                 new Prices(3.50m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Pizza_Barbacoa.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(5.75m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Pizza_Carbonara.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(5.75m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Pizza_Tropical.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(5.75m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Pizza_Al_Gusto.Id,
                                                 saleFormats.Burger.AvgCostPrice,
                                                 new Prices(5.75m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Cheese.Id,
                                                 saleFormats.Cheese.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Bacon.Id,
                                                 saleFormats.Bacon.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Aceitunas.Id,
                                                 saleFormats.Aceitunas.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Cebolla.Id,
                                                 saleFormats.Cebolla.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Jamon_Serrano.Id,
                                                 saleFormats.Jamon_Serrano.AvgCostPrice,
                                                 new Prices(4.0m, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Champiñones.Id,
                                                 saleFormats.Champiñones.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Mozarella.Id,
                                                 saleFormats.Mozarella.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Peperoni.Id,
                                                 saleFormats.Peperoni.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Piña.Id,
                                                 saleFormats.Piña.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Pimiento.Id,
                                                 saleFormats.Pimiento.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Ternera.Id,
                                                 saleFormats.Ternera.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Pollo.Id,
                                                 saleFormats.Pollo.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Masa_Borde_Relleno.Id,
                                                 saleFormats.Masa_Borde_Relleno.AvgCostPrice,
                                                 new Prices(null, 1, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Masa_Clasica.Id,
                                                 saleFormats.Masa_Clasica.AvgCostPrice,
                                                 new Prices(null, 0.50m, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Masa_Fina.Id,
                                                 saleFormats.Masa_Fina.AvgCostPrice,
                                                 new Prices(null, 0.25m, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Sin_Salsa.Id,
                                                 saleFormats.Sin_Salsa.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Salsa_Barbacoa.Id,
                                                 saleFormats.Salsa_Barbacoa.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Salsa_Carbonara.Id,
                                                 saleFormats.Salsa_Carbonara.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Salsa_Tomate.Id,
                                                 saleFormats.Salsa_Tomate.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Anchoas.Id,
                                                 saleFormats.Anchoas.AvgCostPrice,
                                                 new Prices(null, 0, 0), null);

            // Expresso is written 1.2m here and 1.20m at the Barra. The two decimal literals
            // differ only in scale and compare equal.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Expresso.Id,
                                                 saleFormats.Expresso.AvgCostPrice,
                                                 new Prices(1.2m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.CoffeeWithMilk.Id,
                                                 saleFormats.CoffeeWithMilk.AvgCostPrice,
                                                 new Prices(1.3m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.ShortCoffee.Id,
                                                 saleFormats.ShortCoffee.AvgCostPrice,
                                                 new Prices(1.25m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.CaffeineFreeCoffee.Id,
                                                 saleFormats.CaffeineFreeCoffee.AvgCostPrice,
                                                 new Prices(1.3m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Capuccino.Id,
                                                 saleFormats.Capuccino.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Doughnut.Id,
                                                 saleFormats.Doughnut.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Toast.Id,
                                                 saleFormats.Toast.AvgCostPrice,
                                                 new Prices(1.35m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Croissant.Id,
                                                 saleFormats.Croissant.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Bocadillo.Id,
                                                 saleFormats.Bocadillo.AvgCostPrice,
                                                 new Prices(3.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Montado.Id,
                                                 saleFormats.Montado.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Pepito_Ternera.Id,
                                                 saleFormats.Pepito_Ternera.AvgCostPrice,
                                                 new Prices(3.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Bocadillo_Tortilla.Id,
                                                 saleFormats.Bocadillo_Tortilla.AvgCostPrice,
                                                 new Prices(3.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Montado_Tortilla.Id,
                                                 saleFormats.Montado_Tortilla.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Bocadillo_Jamon_Iberico.Id,
                                                 saleFormats.Bocadillo_Jamon_Iberico.AvgCostPrice,
                                                 new Prices(4.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Montado_Jamon_iberico.Id,
                                                 saleFormats.Montado_Jamon_iberico.AvgCostPrice,
                                                 new Prices(2.75m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Bocadillo_Lomo_Iberico.Id,
                                                 saleFormats.Bocadillo_Lomo_Iberico.AvgCostPrice,
                                                 new Prices(4.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Montado_Lomo_Iberico.Id,
                                                 saleFormats.Montado_Lomo_Iberico.AvgCostPrice,
                                                 new Prices(2.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Sandwich_Mixto.Id,
                                                 saleFormats.Sandwich_Mixto.AvgCostPrice,
                                                 new Prices(1.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Bocadillo_Calamares.Id,
                                                 saleFormats.Bocadillo_Calamares.AvgCostPrice,
                                                 new Prices(3.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Callos.Id,
                                                 saleFormats.Callos.AvgCostPrice,
                                                 new Prices(4.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Albondigas.Id,
                                                 saleFormats.Albondigas.AvgCostPrice,
                                                 new Prices(4.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Ensaladilla.Id,
                                                 saleFormats.Ensaladilla.AvgCostPrice,
                                                 new Prices(4.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Jamon_Iberico.Id,
                                                 saleFormats.Jamon_Iberico.AvgCostPrice,
                                                 new Prices(5.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Queso.Id,
                                                 saleFormats.Queso.AvgCostPrice,
                                                 new Prices(4.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Lomo_Iberico.Id,
                                                 saleFormats.Lomo_Iberico.AvgCostPrice,
                                                 new Prices(4.75m, null, 0), null);

            // Chorizo is followed directly by the Media_ lines here, because the Salon block has
            // no Salchichon line.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Chorizo.Id,
                                                 saleFormats.Chorizo.AvgCostPrice,
                                                 new Prices(4.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Media_Jamon_Serrano.Id,
                                                 saleFormats.Jamon_Serrano.AvgCostPrice,
                                                 new Prices(2.0m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Media_Jamon_Iberico.Id,
                                                 saleFormats.Jamon_Iberico.AvgCostPrice,
                                                 new Prices(2.5m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Media_Queso.Id,
                                                 saleFormats.Media_Queso.AvgCostPrice,
                                                 new Prices(2.50m, null, 0), null);

            saleCenters.Salon.PriceList.SetPrice(saleFormats.Media_Lomo_Iberico.Id,
                                                 saleFormats.Media_Lomo_Iberico.AvgCostPrice,
                                                 new Prices(2.75m, null, 0), null);

            // Media_Chorizo ends the Salon block. The Terraza block that follows covers the same
            // formats with its own figures.
            saleCenters.Salon.PriceList.SetPrice(saleFormats.Media_Chorizo.Id,
                                                 saleFormats.Media_Chorizo.AvgCostPrice,
                                                 new Prices(2.0m, null, 0), null);

            //SaleFormats terraza

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.JackDaniels.Id,
                                                  saleFormats.JackDaniels.AvgCostPrice,
                                                  new Prices(9.0m, null, 0), null);

            // Each Terraza spirit is exactly 1.0m above its Salon price: JackDaniels 9.0m, JB 7.0m
            // and Talisker 11.0m.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.JB.Id,
                                                  saleFormats.JB.AvgCostPrice,
                                                  new Prices(7.0m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Talisker.Id,
                                                  saleFormats.Talisker.AvgCostPrice,
                                                  new Prices(11.0m, null, 0), null);

            // On the Terraza, Aquarius and Trina use 1.0m as the second price, while the cola and
            // lemon-type drinks below use 2.0m.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Aquarius.Id,
                                                  saleFormats.Aquarius.AvgCostPrice,
                                                  new Prices(3.0m, 1.0m, 0), null);

            // Trina matches Aquarius exactly here, at (3.0m, 1.0m), although the two have
            // different first prices in the Salon.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Trina.Id,
                                                  saleFormats.Trina.AvgCostPrice,
                                                  new Prices(3.0m, 1.0m, 0), null);

            // Terraza soft drinks write their prices directly instead of using azt and azs.
            // Changing those locals does not affect this block.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Coke.Id,
                                                  saleFormats.Coke.AvgCostPrice,
                                                  new Prices(3.0m, 2.0m, 0), null);

            // The second price doubles from the Salon's azs of 1 to 2.0m here, while the first
            // price stays at 3.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Lemon.Id,
                                                  saleFormats.Lemon.AvgCostPrice,
                                                  new Prices(3.0m, 2.0m, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Sprite.Id,
                                                  saleFormats.Sprite.AvgCostPrice,
                                                  new Prices(3.0m, 2.0m, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Orange.Id,
                                                  saleFormats.Orange.AvgCostPrice,
                                                  new Prices(3.0m, 2.0m, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.DietCoke.Id,
                                                  saleFormats.DietCoke.AvgCostPrice,
                                                  new Prices(3.0m, 2.0m, 0), null);

            // ZeroCoke closes the six cola and lemon-type lines, all at (3.0m, 2.0m).
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.ZeroCoke.Id,
                                                  saleFormats.ZeroCoke.AvgCostPrice,
                                                  new Prices(3.0m, 2.0m, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Ensaimada.Id,
                                                  saleFormats.Ensaimada.AvgCostPrice,
                                                  new Prices(2.0m, 2.0m, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Churro.Id,
                                                  saleFormats.Churro.AvgCostPrice,
                                                  new Prices(0.60m, 0.60m, 0), null);

            // On the Terraza all three beers share a first price of 3.0m. At the Barra and in the
            // Salon each beer has its own price.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Duff.Id,
                                                  saleFormats.Duff.AvgCostPrice,
                                                  new Prices(3.0m, null, 0), null);

            // Mahou keeps its Salon price of 3.0m. Duff and GarrapataRoja both drop 1.0m from
            // their Salon prices to meet it.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Mahou.Id,
                                                  saleFormats.Mahou.AvgCostPrice,
                                                  new Prices(3.0m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.GarrapataRoja.Id,
                                                  saleFormats.GarrapataRoja.AvgCostPrice,
                                                  new Prices(3.0m, null, 0), null);

            //SaleFormats comida

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Burger.Id,
                                                  saleFormats.Burger.AvgCostPrice,
                                                  new Prices(5.0m, null, 0), null);

            // Terraza prices for most hot dishes and sandwiches are the Salon figure plus 0.2. For
            // example, Bocadillo is 3.0m in the Salon and 3.2m here, and Callos is 4.5m in the
            // Salon and 4.7m here.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.DoubleBurger.Id,
                                                  saleFormats.DoubleBurger.AvgCostPrice,
                                                  new Prices(5.50m, null, 0), null);

            // The Terraza pizzas keep the Salon figure of 5.75m, so they do not take the 0.2 rise
            // that the dishes further down take.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Pizza_Barbacoa.Id,
                                                  saleFormats.Burger.AvgCostPrice,
                                                  new Prices(5.75m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Pizza_Carbonara.Id,
                                                  saleFormats.Burger.AvgCostPrice,
                                                  new Prices(5.75m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Pizza_Tropical.Id,
                                                  saleFormats.Burger.AvgCostPrice,
                                                  new Prices(5.75m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Pizza_Al_Gusto.Id,
                                                  saleFormats.Burger.AvgCostPrice,
                                                  new Prices(5.75m, null, 0), null);

            // The twenty extras from Cheese to Anchoas appear here in the same order as in the
            // Barra and Salon blocks.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Cheese.Id,
                                                  saleFormats.Cheese.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Bacon.Id,
                                                  saleFormats.Bacon.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Aceitunas.Id,
                                                  saleFormats.Aceitunas.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Cebolla.Id,
                                                  saleFormats.Cebolla.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            // Jamon_Serrano keeps 4.0m here, as in the other areas. It does not take the Terraza
            // rise that Media_Jamon_Serrano takes, from 2.0m to 2.2m.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Jamon_Serrano.Id,
                                                  saleFormats.Jamon_Serrano.AvgCostPrice,
                                                  new Prices(4.0m, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Champiñones.Id,
                                                  saleFormats.Champiñones.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Mozarella.Id,
                                                  saleFormats.Mozarella.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Peperoni.Id,
                                                  saleFormats.Peperoni.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Piña.Id,
                                                  saleFormats.Piña.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Pimiento.Id,
                                                  saleFormats.Pimiento.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Ternera.Id,
                                                  saleFormats.Ternera.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Pollo.Id,
                                                  saleFormats.Pollo.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Masa_Borde_Relleno.Id,
                                                  saleFormats.Masa_Borde_Relleno.AvgCostPrice,
                                                  new Prices(null, 1, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Masa_Clasica.Id,
                                                  saleFormats.Masa_Clasica.AvgCostPrice,
                                                  new Prices(null, 0.50m, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Masa_Fina.Id,
                                                  saleFormats.Masa_Fina.AvgCostPrice,
                                                  new Prices(null, 0.25m, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Sin_Salsa.Id,
                                                  saleFormats.Sin_Salsa.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Salsa_Barbacoa.Id,
                                                  saleFormats.Salsa_Barbacoa.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Salsa_Carbonara.Id,
                                                  saleFormats.Salsa_Carbonara.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Salsa_Tomate.Id,
                                                  saleFormats.Salsa_Tomate.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Anchoas.Id,
                                                  saleFormats.Anchoas.AvgCostPrice,
                                                  new Prices(null, 0, 0), null);

            // All five coffees keep their Barra and Salon figures here, so the Terraza rise
            // applies to none of them.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Expresso.Id,
                                                  saleFormats.Expresso.AvgCostPrice,
                                                  new Prices(1.2m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.CoffeeWithMilk.Id,
                                                  saleFormats.CoffeeWithMilk.AvgCostPrice,
                                                  new Prices(1.3m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.ShortCoffee.Id,
                                                  saleFormats.ShortCoffee.AvgCostPrice,
                                                  new Prices(1.25m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.CaffeineFreeCoffee.Id,
                                                  saleFormats.CaffeineFreeCoffee.AvgCostPrice,
                                                  new Prices(1.3m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Capuccino.Id,
                                                  saleFormats.Capuccino.AvgCostPrice,
                                                  new Prices(1.50m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Doughnut.Id,
                                                  saleFormats.Doughnut.AvgCostPrice,
                                                  new Prices(1.50m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Toast.Id,
                                                  saleFormats.Toast.AvgCostPrice,
                                                  new Prices(1.35m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Croissant.Id,
                                                  saleFormats.Croissant.AvgCostPrice,
                                                  new Prices(1.2m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Bocadillo.Id,
                                                  saleFormats.Bocadillo.AvgCostPrice,
                                                  new Prices(3.2m, null, 0), null);

            // Montado, Montado_Tortilla and Sandwich_Mixto all move from 1.5m in the Salon to 1.7m
            // here.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Montado.Id,
                                                  saleFormats.Montado.AvgCostPrice,
                                                  new Prices(1.7m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Pepito_Ternera.Id,
                                                  saleFormats.Pepito_Ternera.AvgCostPrice,
                                                  new Prices(3.7m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Bocadillo_Tortilla.Id,
                                                  saleFormats.Bocadillo_Tortilla.AvgCostPrice,
                                                  new Prices(3.2m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Montado_Tortilla.Id,
                                                  saleFormats.Montado_Tortilla.AvgCostPrice,
                                                  new Prices(1.7m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Bocadillo_Jamon_Iberico.Id,
                                                  saleFormats.Bocadillo_Jamon_Iberico.AvgCostPrice,
                                                  new Prices(4.7m, null, 0), null);

            // Montado_Jamon_iberico rises by 0.25m here, from 2.75m to 3.0m. It is one of the
            // lines that does not follow the 0.2 step.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Montado_Jamon_iberico.Id,
                                                  saleFormats.Montado_Jamon_iberico.AvgCostPrice,
                                                  new Prices(3.0m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Bocadillo_Lomo_Iberico.Id,
                                                  saleFormats.Bocadillo_Lomo_Iberico.AvgCostPrice,
                                                  new Prices(4.2m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Montado_Lomo_Iberico.Id,
                                                  saleFormats.Montado_Lomo_Iberico.AvgCostPrice,
                                                  new Prices(2.2m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Sandwich_Mixto.Id,
                                                  saleFormats.Sandwich_Mixto.AvgCostPrice,
                                                  new Prices(1.7m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Bocadillo_Calamares.Id,
                                                  saleFormats.Bocadillo_Calamares.AvgCostPrice,
                                                  new Prices(3.2m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Callos.Id,
                                                  saleFormats.Callos.AvgCostPrice,
                                                  new Prices(4.7m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Albondigas.Id,
                                                  saleFormats.Albondigas.AvgCostPrice,
                                                  new Prices(4.7m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Ensaladilla.Id,
                                                  saleFormats.Ensaladilla.AvgCostPrice,
                                                  new Prices(4.2m, null, 0), null);

            // Jamon_Iberico at 5.2m and Media_Jamon_Iberico at 2.7m both take the 0.2 rise. The
            // half portion is therefore 0.1m above half of 5.2, which is 2.6.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Jamon_Iberico.Id,
                                                  saleFormats.Jamon_Iberico.AvgCostPrice,
                                                  new Prices(5.2m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Queso.Id,
                                                  saleFormats.Queso.AvgCostPrice,
                                                  new Prices(4.7m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Lomo_Iberico.Id,
                                                  saleFormats.Lomo_Iberico.AvgCostPrice,
                                                  new Prices(5.0m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Chorizo.Id,
                                                  saleFormats.Chorizo.AvgCostPrice,
                                                  new Prices(4.2m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Media_Jamon_Serrano.Id,
                                                  saleFormats.Media_Jamon_Serrano.AvgCostPrice,
                                                  new Prices(2.2m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Media_Jamon_Iberico.Id,
                                                  saleFormats.Media_Jamon_Iberico.AvgCostPrice,
                                                  new Prices(2.7m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Media_Queso.Id,
                                                  saleFormats.Media_Queso.AvgCostPrice,
                                                  new Prices(2.7m, null, 0), null);

            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Media_Lomo_Iberico.Id,
                                                  saleFormats.Media_Lomo_Iberico.AvgCostPrice,
                                                  new Prices(3.0m, null, 0), null);

            // This is the last SetPrice before the saves. The saves run only once, after all three
            // blocks, so a new format needs a line in each block above this point to be priced in
            // every area.
            saleCenters.Terraza.PriceList.SetPrice(saleFormats.Media_Chorizo.Id,
                                                  saleFormats.Media_Chorizo.AvgCostPrice,
                                                  new Prices(2.2m, null, 0), null);

            // Price lists are saved before the sale centers that hold them, so each sale center
            // refers to a list that is already in the session when it is saved itself.
            Session.SaveAll(GetAll<SaleCenter>(saleCenters).Select(x => x.PriceList).ToArray());
            // GetAll<SaleCenter> is enumerated twice, once for the price lists and once here, so
            // both saves cover the same set of sale centers.
            Session.SaveAll(GetAll<SaleCenter>(saleCenters));
        }
    }
}
