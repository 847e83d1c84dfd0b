/*
 * Checks the price workbook round trip in two steps. First, a price table from the assembler is
 * written to workbook bytes by the Excel gateway and read back by its table name. Second, the save
 * page's export runs against a freshly created database that holds a small catalogue. That test
 * builds its own database and NHibernate configuration file and points the unit of work at them.
 * Its finally block removes the configuration file, the exported workbook and the database, so
 * nothing outlives the run.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.ExcelIntegration.Impl;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.POS.Persistence.Services.Impl;
using CALVILIO.POS.Server.Services.Impl;
using CALVILIO.POS.Wizard.UI.Pages.SaveChanges;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate;
using Microsoft.Data.SqlClient;
using Xunit;

namespace CALVILIO.POS.Wizard.Tests
{
    public class PriceWorkbookTests
    {
        /// <summary>
        /// The Wizard's price workbook: the gateway copies xlsx.template from beside the program,
        /// adds the price table's sheet, and the import reads the sheet back by its name.
        /// </summary>
        [Fact]
        public void ThePriceTableIsWrittenOnTheTemplateBesideTheProgramAndReadBack()
        {
            var assembler = new ProductPriceTableAssembler();
            // An empty DTO array gives a table with only its columns. The row added next fills the
            // first three columns, with the product name in column 1, which the read-back checks.
            var table = assembler.CreatePriceTable(new ProductPriceForEditionDTO[0], false);
            table.Rows.Add(7, "Agua", "Bebidas");
            var gateway = new ExcelGateway(new FileSystem());

            var workbook = gateway.SaveToBytes(table);

            // The workbook lists exactly one table name, the assembler's, so the template brings
            // in no table of its own that an import would see.
            Assert.Equal(new[] { assembler.TableName }, gateway.GetTableNames(workbook));
            var read = gateway.Load(workbook, assembler.TableName);
            Assert.Equal(1, read.Rows.Count);
            Assert.Equal("Agua", read.Rows[0][1]);
        }

        /// <summary>
        /// The save page's export, in the transaction that made the catalogue (as the Wizard runs it),
        /// on a database of its own: a product without a category (the Wizard makes none) and one
        /// with a category are both listed, with their price in the price list.
        /// </summary>
        [Fact]
        public void TheSavePageExportsProductsWithAndWithoutACategoryWithTheirPrices()
        {
            var settings = new HibernateSettingsStore().Load();
            // Twelve hex digits of a new GUID make the database name unique, so separate runs
            // never share a database.
            settings.DBName = "wizardtests_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            new DBCreator(LogManager.GetLogger(typeof(PriceWorkbookTests))).CreateFrom(settings);
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.DBName + ".cfg.xml");
            // The default configuration is copied beside the program under the new name and then
            // overwritten with the changed settings. That way the unit of work configured below
            // opens the new database and not the default one.
            File.Copy(HibernateSettingsStore.DefaultNHibernateConfigurationFile, file);
            new HibernateSettingsStore(file).Save(settings);
            var state = WizardControllerTests.State(WizardMode.Custom, AgoraProductType.Restaurant);
            // The export writes to this path, next to the configuration file, and the finally
            // block deletes it.
            state.ExcelFileFullName = file + ".xlsx";
            var fileSystem = new FileSystem();
            var assembler = new ProductPriceTableAssembler();
            try
            {
                new UnitOfWorkConfigurator().Configure(file);
                var families = new NHFamilyRepository();
                var categories = new NHCategoryRepository();
                // Only the file system, the Excel price integration service and the family and
                // category repositories are supplied; every other constructor argument is null.
                var presenter = new SaveChangesPagePresenter(null, null, null, null, null, fileSystem,
                    new ExcelPriceIntegrationService(assembler, new ExcelGateway(fileSystem), new ProductPriceService(new NHPriceListRepository(), null)),
                    null, families, categories);
                using (UnitOfWork.Start())
                using (UnitOfWork.Current.BeginTransaction())
                {
                    // As the Wizard's CreateDB leaves it, so the export reads what was saved.
                    UnitOfWork.CurrentSession.FlushMode = FlushMode.Always;
                    var vat = new Vat(1, "IVA 10", 0.10m, 0m);
                    new NHVatRepository().SaveNew(vat);
                    var family = new Family("Bebidas");
                    families.Save(family);
                    var category = new Category("Zumos");
                    categories.Save(category);
                    var priceList = new PriceList("Terraza", TicketType.VatIncluded);
                    foreach (var name in new[] { "Agua", "Naranja" })
                    {
                        var product = new Product(name) { Family = family, Vat = vat };
                        // Only Naranja gets the category, so the export has to list one product
                        // with a category and one without.
                        if (name == "Naranja") product.AddCategory(category);
                        new NHProductRepository(new QueryProvider()).Save(product);
                        var format = SaleFormat.Base(product);
                        new NHSaleFormatRepository().Save(format);
                        // Each product's base sale format gets a main price equal to the length of
                        // its name: Agua gets 4 and Naranja gets 7, the prices the assertion
                        // expects.
                        priceList.SetPrice(format.Id, 0m, new Prices(main: name.Length), null);
                    }
                    new NHPriceListRepository().Save(priceList);

                    // ExportToExcel is not public, so it is called through reflection. It runs
                    // inside the open transaction, so it reads the catalogue through the same
                    // session that saved it.
                    typeof(SaveChangesPagePresenter).GetMethod("ExportToExcel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(presenter, new object[] { state });
                }

                var read = new ExcelGateway(fileSystem).Load(File.ReadAllBytes(state.ExcelFileFullName), assembler.TableName);
                // Rows are ordered by name and flattened into name and price pairs. The price cell
                // goes through Convert.ToDecimal so it compares equal to 4m and 7m whatever
                // numeric type the read gives back.
                Assert.Equal(new object[] { "Agua", 4m, "Naranja", 7m }, read.Rows.Cast<DataRow>().OrderBy(x => x[1]).SelectMany(x => new[] { x[1], Convert.ToDecimal(x[3]) }));
            }
            finally
            {
                // The factory is disposed first so its connections close, and clearing the pools
                // then releases pooled ones. A database that still has connections open cannot be
                // dropped.
                UnitOfWork.DisposeUnitOfWorkFactory();
                File.Delete(file);
                File.Delete(state.ExcelFileFullName);
                SqlConnection.ClearAllPools();
                // The drop runs on a connection to the master database, not on a connection to the
                // database being dropped.
                using (var connection = new SqlConnection(settings.GetMasterDBConnectionString()))
                using (var drop = new SqlCommand("drop database [" + settings.DBName + "]", connection))
                {
                    connection.Open();
                    drop.ExecuteNonQuery();
                }
            }
        }
    }
}
