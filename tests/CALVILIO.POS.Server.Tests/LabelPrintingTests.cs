/*
 * Covers label printing over the administration's HTTP interface. One test gives the fixture's
 * product a first label line and exports it to CSV for quantity 2 with the sale centre's price
 * list. The other fills an EPL sample template on the server and downloads the filled text by the
 * id the preview returns. The downloaded bytes are decoded with the encoding the printer character
 * translator uses.
 */
using System;
using System.Linq;
using System.Net.Http;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.Printing.Impl;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The administration's label printing over HTTP: the shop's product exported to CSV with its
    /// price list's price, and a sample label rendered from its EPL template and downloaded.
    /// </summary>
    public class LabelPrintingTests : ServerOverHttp
    {
        [Fact]
        public void A_purchased_product_exports_one_csv_line_per_unit_with_its_price_list_price_and_texts()
        {
            int productId, priceListId;
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var product = (Product)UnitOfWork.CurrentSession.Get<SaleFormat>(saleFormatId).Product;
                // Five label lines, with only the first filled. In the CSV it is expected at field
                // index 17.
                product.SetLabelLines(new[] { "Golden", "", "", "", "" });
                productId = product.Id;
                // The CSV is priced with the sale centre's PriceList, whose price for the product
                // is expected to be 1.5.
                priceListId = UnitOfWork.CurrentSession.Get<SaleCenter>(saleCenterId).PriceList.Id;
                tx.Commit();
            }

            var csv = Send<PrintPurchasedOrProducedProductLabelsToCsvResponse>(new PrintPurchasedOrProducedProductLabelsToCsvRequest
            {
                Labels = new[] { new PurchasedOrProducedProductLabelDTO { ProductId = productId, ProductName = "Manzana", Quantity = 2 } },
                PriceListId = priceListId
            }).Format;

            Assert.StartsWith("\"Producto\";\"Alérgenos\";\"Precio\";", csv.Header);
            // Quantity 2 yields two lines, one per label.
            Assert.Equal(2, csv.Lines.Length);
            var fields = csv.Lines[0].Split(';');
            // Each line must split into as many ';'-separated fields as the header.
            Assert.Equal(csv.Header.Split(';').Length, fields.Length);
            Assert.Equal("\"Manzana\"", fields[0]);
            // Fields are quoted. The price is formatted with the current culture's currency format
            // without a symbol.
            Assert.Equal("\"" + 1.5m.ToCurrencyNoSymbolString() + "\"", fields[2]);
            Assert.Equal("\"\"", fields[5]);
            Assert.Equal("\"Golden\"", fields[17]);
        }

        [Fact]
        public void A_sample_labels_preview_is_its_epl_template_filled_in_for_download()
        {
            var sample = new SampleLabelDTO
            {
                LabelContent = "N\r\nA10,10,0,3,1,1,N,\"##Producto## ##Precio##\"\r\nB10,50,0,1,2,2,60,B,\"##Código##\"\r\nA10,130,0,2,1,1,N,\"##Num. Lote## ##Talla## ##Texto 1## ##Precio Alt.##\"\r\nP1\r\n",
                Barcode = "8412345678905",
                LotNumber = "L-7",
                Size = "M",
                LabelLines = new[] { "Ecológica" }
            };

            // The preview's Result.Data is an id used as the guid of the print-data download.
            var result = Send<GetPrintSampleLabelWebPrintPreviewResponse>(new GetPrintSampleLabelWebPrintPreviewRequest { SampleLabel = sample }).Result;

            byte[] bytes;
            using (var client = new HttpClient())
                bytes = client.GetByteArrayAsync("http://127.0.0.1:" + new ServerSettingsStore().Load().HttpAdminPort + "/download/print-data?guid=" + result.Data).Result;
            // Each ##placeholder## is replaced in place. Producto becomes "Producto 1", Precio
            // becomes 1.75 with currency symbol, and Código becomes the barcode. Num. Lote becomes
            // "L-7", Talla becomes "M" and Texto 1 becomes the first label line. Precio Alt.
            // becomes empty, which leaves the trailing space before the closing quote.
            Assert.Equal("N\r\nA10,10,0,3,1,1,N,\"Producto 1 " + 1.75m.ToCurrencyAndSymbolString() + "\"\r\nB10,50,0,1,2,2,60,B,\"8412345678905\"\r\nA10,130,0,2,1,1,N,\"L-7 M Ecológica \"\r\nP1\r\n",
                         DefaultCharTranslator.DEFAULT_ENCODING.GetString(bytes));
        }
    }
}
