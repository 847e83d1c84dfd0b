/*
 * Serves an HTML price-check page. The query string gives a barcode and an optional price list id,
 * and the product's name and price are looked up inside a unit of work. The result or an error
 * message is then written into an embedded HTML template. GetProduct reports failures through its
 * out parameter rather than by throwing, and Process chooses what to render from that message
 * alone.
 */
using System.IO;
using System.Linq;
using System.Net;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class PriceCheckerHttpHandler : HttpHandler
    {
        private readonly IProductRepository productRepository;
        private readonly IPriceListRepository priceListRepository;
        private readonly ISaleFormatRepository saleFormatRepository;

        public PriceCheckerHttpHandler(IProductRepository productRepository, IPriceListRepository priceListRepository, ISaleFormatRepository saleFormatRepository)
        {
            this.productRepository = productRepository;
            this.priceListRepository = priceListRepository;
            this.saleFormatRepository = saleFormatRepository;
        }

        private string GetTemplate()
        {
            // Loads the embedded PriceChecker.html, resolved in this class's namespace, on every
            // call; the template is not kept between requests.
            using (var r = new StreamReader(typeof(PriceCheckerHttpHandler).Assembly.GetManifestResourceStream(typeof(PriceCheckerHttpHandler), "PriceChecker.html")))
            {
                return r.ReadToEnd();
            }
        }

        protected override void Process()
        {
            Cacheable = false;

            var priceListId = this.GetPriceListId();
            var barcode = this.GetBarcode();
            string errorMessage;
            var product = this.GetProduct(barcode, priceListId, out errorMessage);

            // Only the error message decides the branch, and on error the product and price slots
            // are left empty.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                FormatTemplate(priceListId, barcode, string.Empty, string.Empty, errorMessage);
                return;
            }

            FormatTemplate(priceListId, barcode, product.Item1, product.Item2.ToCurrencyAndSymbolString(), string.Empty);
        }

        private string GetBarcode()
        {
            // A missing barcode becomes an empty string rather than null, so the later Trim and
            // string concatenation don't fail.
            return (Context.Request.QueryString.Get("barcode") ?? "").Trim();
        }

        private void FormatTemplate(int priceListId, string barcode, string product, string price, string error)
        {
            var template = this.GetTemplate();
            // Every request-derived text is HTML-encoded before substitution; the price list id
            // needs no encoding because it is an int.
            var response = template.Replace("###priceListId###", priceListId.ToString())
                                   .Replace("###barcode###", WebUtility.HtmlEncode(barcode))
                                   .Replace("###product###", WebUtility.HtmlEncode(product))
                                   .Replace("###price###", WebUtility.HtmlEncode(price))
                                   .Replace("###error###", WebUtility.HtmlEncode(error));

            ReturnResponse(response, "text/html");
        }

        private (string label, decimal price) GetProduct(string barcode, int priceListId, out string errorMessage)
        {
            errorMessage = "";

            // Repository reads run inside one unit of work and transaction, both disposed on every
            // return path.
            using (UnitOfWork.Start())
            using (UnitOfWork.Current.BeginTransaction())
            {
                var product = this.productRepository.FindByBarcode(barcode.Trim());

                if (product == null)
                {
                    errorMessage = "No se ha encontrado ningún producto con el código " + barcode;
                    return (string.Empty, 0);
                }

                var priceList = this.priceListRepository.FindById(priceListId);

                if (priceList == null)
                {
                    errorMessage = "No existe la tarifa con Id " + priceListId.ToString();
                    return (string.Empty, 0);
                }

                // Only the product's base sale format counts, and a product without one is
                // reported with the same message as an unknown barcode.
                var saleFormat = this.saleFormatRepository.FindByProduct(product).FirstOrDefault(x => x.IsBase);

                if (saleFormat == null)
                {
                    errorMessage = "No se ha encontrado ningún producto con el código " + barcode;
                    return (string.Empty, 0);
                }

                if (!saleFormat.SaleableAsMain)
                {
                    errorMessage = "El producto no está disponible para la venta";
                    return (string.Empty, 0);
                }

                // Price is always read for the Main role of the base format, whether or not the
                // barcode names a size and colour.
                var hasPrice = priceList.HasPrice(saleFormat.Id, SaleFormatRole.Main);

                if (!hasPrice)
                {
                    errorMessage = "El producto " + saleFormat.Name + " no tiene precio configurado";
                    return (string.Empty, 0);
                }

                //Buscamos si es por Talla/Color
                var extendedBarcode = product.GetSizingAndColorBarcodes().SingleOrDefault(x => object.Equals(x.Value, barcode.Trim()));

                //Si no es por Talla/Color, devolvemos Nombre y precio del producto
                if (extendedBarcode == null)
                {
                    return (saleFormat.Name, priceList.GetPrice(saleFormat.Id, SaleFormatRole.Main));
                }

                // Labels a size/colour barcode with both names: base format Shirt, size M and
                // colour Red give Shirt M/Red, at the base format's price.
                return ($"{saleFormat.Name} {extendedBarcode.Size.Name}/{extendedBarcode.Color.Name}", priceList.GetPrice(saleFormat.Id, SaleFormatRole.Main));
            }
        }

        private int GetPriceListId()
        {
            var priceListId = Context.Request.QueryString.Get("priceListId");

            if (!string.IsNullOrEmpty(priceListId))
            {
                // A value that isn't an integer makes int.Parse throw; with no value the page
                // falls back to price list 1.
                return int.Parse(priceListId);
            }

            return 1;
        }
    }
}
