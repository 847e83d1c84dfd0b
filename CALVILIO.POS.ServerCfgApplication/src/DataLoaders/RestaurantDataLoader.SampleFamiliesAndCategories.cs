/*
 * Supplies helpers and localized sample families and categories for restaurant sample data. The
 * AddinRole helper builds each role's style from its name, a white colour and the given image.
 * Families and Categories create their Family and Category objects in field initializers, so each
 * new instance holds its own separate set.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using FontStyle = System.Drawing.FontStyle;
using Color = System.Drawing.Color;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class RestaurantDataLoader : DefaultDataLoader
    {
        #region Helpers

        /// <summary>
        /// The min and max bounds reach the AddinRole constructor unchanged, and nothing here
        /// checks them. Each role takes its preparation type from the addin and lets a different
        /// addin be chosen for each unit.
        /// </summary>
        private static AddinRole AddinRole(string name, int min, int max, Guid image, params SaleFormat[] addins)
        {
            return new AddinRole(name, min, max, UsePreparationType.FromAddin, new Style(name, Color.White, image),
                addins, AddinRoleAdditionMode.ChooseDifferentAddinPerUnit);
        }

        /// <summary>
        /// Because the parameter is params, a call with no roles passes an empty array to
        /// SetAddinRoles rather than null.
        /// </summary>
        private static void SetRoles(SaleFormat format, params AddinRole[] roles)
        {
            format.SetAddinRoles(roles);
        }

        #endregion

        private class Families
        {
            /// <summary>
            /// Every name is looked up through Localize.Text when the instance is constructed.
            /// </summary>
            public readonly Family
                SoftDrinks = new Family(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_SOFT_DRINKS_FAMILY)),
                Beers = new Family(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_BEERS_FAMILY)),
                Whiskies = new Family(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_WHISKIES_FAMILY)),
                Burgers = new Family(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_BURGERS_FAMILY)),
                Coffees = new Family(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_COFFEES_FAMILY)),
                Bakery = new Family(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_BAKERY_FAMILY)),
                Misc = new Family(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_MISC_FAMILY)),
                Portions = new Family(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_RACIONES_FAMILY)),
                Sandwiches = new Family(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_BOCADILLOS_FAMILY)),
                Menus = new Family(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_MENUS_FAMILY)),
                Pizzas = new Family(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZAS_FAMILY));
        }

        private class Categories
        {
            /// <summary>
            /// Localized category names are resolved once, at construction.
            /// </summary>
            public readonly Category
                Drinks = new Category(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_DRINKS_CATEGORY)),
                Tops = new Category(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_TOPS_CATEGORY)),
                Breakfast = new Category(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_BREAKFAST_CATEGORY));
        }
    }
}
