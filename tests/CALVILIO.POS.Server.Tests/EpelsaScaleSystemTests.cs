/*
 * Sets up a pear with a PLU on the single category of a scale counter, has the server send the
 * Epelsa scale configuration, and reads the Global.dat file it writes into a temporary working
 * folder. The folder is created inside the base settings callback, before the server starts, so
 * the scale module finds it at startup. Dispose deletes it after the server is torn down.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A server with the scale system module on and Epelsa scales reading its working folder: the
    /// file it exports for them.
    /// </summary>
    public class EpelsaScaleSystemTests : ServerOverHttp
    {
        private readonly string folder;

        /// <summary>
        /// A new folder name for each test instance, so tests never share or clean up each other's
        /// export files.
        /// </summary>
        public EpelsaScaleSystemTests() : this(Path.Combine(Path.GetTempPath(), "scales-" + Guid.NewGuid().ToString("N"))) { }

        /// <summary>
        /// The folder comes in as a constructor argument so the settings lambda can capture it: the
        /// base constructor runs before any field of this class is assigned.
        /// </summary>
        private EpelsaScaleSystemTests(string folder) : base(settings =>
        {
            Directory.CreateDirectory(folder);
            settings.EnableScaleSystemModule = true;
            settings.ScaleType = ScaleType.Epelsa;
            settings.ScaleSystemWorkingFolder = folder;
            // /bin/true exits successfully without doing anything, so the exporter step succeeds
            // and only the files in the working folder are left to check.
            settings.ScaleSystemExporterPath = "/bin/true";
        })
        {
            this.folder = folder;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Runs after base.Dispose so the server is stopped before its working folder is
            // removed. The existence check keeps a failed setup from throwing again here.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
        }

        [Fact]
        public void The_epelsa_file_gives_a_products_label_text_the_code_of_its_product_record()
        {
            // The apple is also sold by the box; a pear, with its PLU, is on the one category of
            // a scale counter.
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                var apple = (Product)session.Get<SaleFormat>(saleFormatId).Product;
                // An additional format with ratio 1 gives the apple a second sale format besides
                // its base one.
                session.Save(SaleFormat.Additional(apple, "Caja", 1));
                var category = new Category("Báscula");
                session.Save(category);
                var pear = new Product("Pera") { Family = apple.Family, Vat = apple.Vat, StockUnit = apple.StockUnit, PurchaseUnit = apple.PurchaseUnit, PriceLookUpCode = "102" };
                pear.AddCategory(category);
                session.Save(pear);
                session.Save(SaleFormat.Base(pear));
                // Counter number 1 on workplace 1 covers only the category holding the pear and
                // prices from the sale centre's default price list.
                session.Save(new ScaleCounter("Mostrador fruta", session.Get<Workplace>(1))
                {
                    Number = 1,
                    Category = category,
                    PriceList = session.Get<SaleCenter>(saleCenterId).DefaultPriceList
                });
                tx.Commit();
            }

            // The configuration request is what writes Global.dat into the working folder.
            Send<SendScaleSystemConfigurationResponse>(new SendScaleSystemConfigurationRequest());

            var lines = File.ReadAllLines(Path.Combine(folder, "Global.dat"), Encoding.GetEncoding(1252));
            // Single fails the test unless there is exactly one line starting with "50" and
            // exactly one starting with "Z". Their six-character codes, at offset 2 and offset 1,
            // must match.
            Assert.Equal(lines.Single(x => x.StartsWith("50")).Substring(2, 6), lines.Single(x => x.StartsWith("Z")).Substring(1, 6));
        }
    }
}
