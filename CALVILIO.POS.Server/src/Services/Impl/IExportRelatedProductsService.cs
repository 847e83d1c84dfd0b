/*
 * Exports, as an Excel workbook returned as bytes, where a product is used: the recipes that
 * include it as an ingredient, and the add-ins and menus that refer to it. Export gathers the
 * three lists. CreateExcelFile then copies a template from the application directory over a new
 * temporary file, adds one localized table per list through the Excel gateway, reads the file back
 * and deletes it.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.ExcelIntegration;
using CALVILIO.POS.Server.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class IExportRelatedProductsService : CALVILIO.POS.Server.Services.IExportRelatedProductsService
    {
        /// <summary>
        /// Name of the template file, looked up in the application's base directory.
        /// </summary>
        private const string EXPORT_TEMPLATE = "xlsx.relatedProducts.template";

        private readonly IExcelGateway excel;
        private readonly IProductLoader loader;
        private readonly IProductRepository repository;
        private readonly IFileSystem fileSystem;

        public IExportRelatedProductsService(IProductLoader loader, IProductRepository repository, IFileSystem fileSystem, IExcelGateway excel)
        {
            this.loader = loader;
            this.repository = repository;
            this.fileSystem = fileSystem;
            this.excel = excel;
        }

        public byte[] Export(int productId)
        {
            // Each parent product's recipe must hold exactly one line for this product, since
            // Single throws when it finds none or several. The shrink rate is multiplied by 100
            // for the percentage column, so 0.05 becomes 5.
            RelatedRecipeItemDTO[] relatedRecipes = repository.FindParentsByIngredient(productId)
                .Select(p =>
                {
                    var recipe = p.Recipe.Single(i => i.Product.Id == productId);
                    return new RelatedRecipeItemDTO(p.Id, p.Name, recipe.QuantityInSaleUnits, recipe.ShrinkRate * 100);
                })
                .ToArray();
            RelatedAddinDTO[] relatedAddins = loader.FindRelatedAddins(productId).ToArray();
            RelatedMenuDTO[] relatedMenus = loader.FindRelatedMenus(productId).ToArray();
            return CreateExcelFile(relatedRecipes, relatedAddins, relatedMenus);
        }

        private byte[] CreateExcelFile(RelatedRecipeItemDTO[] relatedRecipes, RelatedAddinDTO[] relatedAddins, RelatedMenuDTO[] relatedMenus)
        {
            // GetTempFileName creates an empty file at this path, which is why the template copy
            // overwrites it.
            string fileName = Path.GetTempFileName();

            SetupTemplate(fileName);
            try
            {
                DataTable relatedRecipeItemDTO = GetRelatedRecipesTable(relatedRecipes);
                // Tables are added in a fixed order (recipes, add-ins, menus), each named by its
                // localized table name.
                excel.AddTable(fileName, relatedRecipeItemDTO);

                DataTable relatedAddinsDTO = GetRelatedAddinTable(relatedAddins);
                excel.AddTable(fileName, relatedAddinsDTO);

                DataTable relatedMenuDTO = GetRelatedMenusTable(relatedMenus);
                excel.AddTable(fileName, relatedMenuDTO);

                // The bytes are read before the finally deletes the temporary file.
                return fileSystem.ReadAllBytes(fileName);
            }
            finally
            {
                // Runs whether the table steps succeed or throw, so the temporary file is removed
                // either way.
                if (fileSystem.ExistsFile(fileName))
                {
                    fileSystem.DeleteFile(fileName);
                }
            }
        }

        private void SetupTemplate(string fileName)
        {
            DirectoryInfo directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            string templatePath = Path.Combine(directory.FullName, EXPORT_TEMPLATE);
            fileSystem.CopyFile(templatePath, fileName, overwrite: true);

        }
        private DataTable GetRelatedRecipesTable(RelatedRecipeItemDTO[] relatedRecipes)
        {
            // Column headers are localized, so the headers follow the current language; each row's
            // values must follow the column order given here.
            DataTable table = new DataTable(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_RECIPES_TABLE_NAME));
            // With AllowDBNull false, Rows.Add throws for a null value, such as a recipe row
            // without a product name.
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_RECIPES_ID_CLM), typeof(int)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_RECIPES_PRODUCT_NAME_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_RECIPES_QUANTITY_CLM), typeof(decimal)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_RECIPES_SHRINK_PERCENTAGE_CLM), typeof(decimal)).AllowDBNull = false;

            foreach (RelatedRecipeItemDTO relatedRecipe in relatedRecipes)
            {
                var item = new List<object>()
                {
                    relatedRecipe.Id,
                    relatedRecipe.ProductName,
                    relatedRecipe.Quantity,
                    relatedRecipe.ShrinkPercentage,
                };
                table.Rows.Add(item.ToArray());
            }

            return table;
        }

        private DataTable GetRelatedAddinTable(RelatedAddinDTO[] relatedAddins)
        {
            DataTable table = new DataTable(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_ADDINS_TABLE_NAME));
            // The add-in id column holds text, unlike the integer id columns of the recipe and
            // menu tables.
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_ADDINS_ID_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_ADDINS_PRODUCT_NAME_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_ADDINS_ADDIN_GROUP_CLM), typeof(string)).AllowDBNull = false;

            foreach (RelatedAddinDTO relatedAddin in relatedAddins)
            {
                var item = new List<object>()
                {
                    relatedAddin.Id,
                    relatedAddin.AddinName,
                    relatedAddin.AddinRoleName,
                };
                table.Rows.Add(item.ToArray());
            }

            return table;
        }

        /// <summary>
        /// Uses no instance fields, so it is static; a menu with a null name or group makes
        /// Rows.Add throw, because these columns do not allow nulls.
        /// </summary>
        public static DataTable GetRelatedMenusTable(RelatedMenuDTO[] relatedMenus)
        {
            DataTable table = new DataTable(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_MENUS_TABLE_NAME));
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_MENUS_ID_CLM), typeof(int)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_MENUS_MENU_NAME_CLM), typeof(string)).AllowDBNull = false;
            table.Columns.Add(Localize.Text(Res.Msg.MSG_RELATED_PRODUCTS_RELATED_MENUS_MENU_GROUP_CLM), typeof(string)).AllowDBNull = false;

            foreach (RelatedMenuDTO relatedMenu in relatedMenus)
            {
                var item = new List<object>()
                {
                    relatedMenu.Id,
                    relatedMenu.MenuName,
                    relatedMenu.MenuGroupName,
                };
                table.Rows.Add(item.ToArray());
            }

            return table;
        }
    }
}
