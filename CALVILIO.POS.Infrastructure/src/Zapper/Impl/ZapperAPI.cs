/*
 * Calls the Zapper HTTP service for two jobs: generating a payment QR code for an invoice, and
 * fetching the payment status of several POS references in one request. The base URL, merchant and
 * site are read once from server settings in the constructor, so a settings change only takes
 * effect in a new instance. The QR path POSTs a filled JSON template with a one-second timeout and
 * decodes the returned image. It then places that image on a 256x192 white canvas and returns it
 * as a base64 BMP data URI. The status path sends a GET, parses the JSON reply and groups
 * successful payment items by POS reference.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Zapper;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Infrastructure.System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CALVILIO.POS.Domain.Ordering;
using System.Drawing;
using System.Drawing.Imaging;
using CALVILIO.POS.Domain.Restaurant;
using log4net;

namespace CALVILIO.POS.Infrastructure.Zapper.Impl
{
    public class ZapperAPI : IZapperAPI
    {
        private readonly IPrintedImageProcessor imageProcessor;
        private readonly string zapperUrl;
        private readonly string merchantId;
        private readonly string siteId;

        public string MerchantId
        {
            get { return merchantId; }
        }

        public string SiteId
        {
            get { return siteId; }
        }

        /// <summary>
        /// Settings are loaded only here. zapperUrl is concatenated directly with request paths
        /// that already begin with "/".
        /// </summary>
        public ZapperAPI(IPrintedImageProcessor imageProcessor, IObjectPersister<ServerSettings> settingsStore)
        {
            this.imageProcessor = imageProcessor;
            var settings = settingsStore.Load();

            this.zapperUrl = settings.ZapperApiUrl;
            this.merchantId = settings.ZapperMerchandId;
            this.siteId = settings.ZapperSiteId;
        }

        /// <summary>
        /// Makes one network round trip. Request, timeout and image-decoding exceptions are not
        /// caught here and reach the caller.
        /// </summary>
        public string GetQrCode(decimal invoiceAmount, string reference, string posReference)
        {
            var request = CreateQrRequest();
            WriteQrBody(request, invoiceAmount, reference, posReference);
            return GetQrImage(request);
        }

        public ILookup<string, ZapperPayment> GetMultipleStatus(IEnumerable<string> posReferences)
        {
            var request = CreateGetMultiStatusRequest(siteId, posReferences);
            return ParseStatus(request);
        }

        /// <summary>
        /// The image is converted inside the using block because Image.FromStream needs its source
        /// stream open for as long as the image is used.
        /// </summary>
        private string GetQrImage(HttpWebRequest request)
        {
            var response = request.GetResponse();

            using (var responseStream = response.GetResponseStream())
            {
                var image = Image.FromStream(responseStream);
                return FormatQrImage(image);
            }
        }

        private HttpWebRequest CreateQrRequest()
        {
            const string generateCodePath = "/zappertech/api/generatecode?merchantid={0}&siteid={1}&taskid=6";
            var url = zapperUrl + generateCodePath.F(merchantId, siteId);

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json";

            // Both the request timeout and the read/write timeout are 1000 ms, so a slow Zapper
            // reply raises a WebException after about a second.
            request.Timeout = (int)TimeSpan.FromSeconds(1).TotalMilliseconds;
            request.ReadWriteTimeout = (int)TimeSpan.FromSeconds(1).TotalMilliseconds;
            return request;
        }

        private static void WriteQrBody(HttpWebRequest request, decimal invoiceAmount, string reference, string posReference)
        {
            // Fixed request body with three placeholders. The currency answer is always EUR, and
            // the other question entries are sent exactly as written.
            const string getCodeJson =
                @"
{
    ""Questions"" : [{
            ""QuestionId"" : 34,
            ""GroupId"" : 7,
            ""Answer"" : ""##amount##"",
            ""Required"" : true
        }, {
            ""QuestionId"" : 40,
            ""GroupId"" : 7,
			""Answer"" : ""298"",
            ""Required"" : false,
			""Type"": ""13""
        }, 
		{
            ""QuestionId"" : 63,
            ""GroupId"" : 7,
            ""Required"" : false,
            ""Type"" : 18
        },{
            ""QuestionId"" : 33,
            ""GroupId"" : 7,
            ""Answer"" : ""##reference##"",
            ""Required"" : false,
			""Type"": ""10""
        }, {
            ""QuestionId"" : 66,
            ""GroupId"" : 7,
            ""Answer"" : ""##pos_reference##"",
            ""Required"" : true,
			""Type"": ""10""
        }, {
            ""QuestionId"" : 39,
            ""GroupId"" : 10,
            ""Answer"" : ""EUR"",
            ""Required"" : true
        }
    ]

}";

            // The amount is formatted with the invariant culture, so 12.5m becomes "12.5" and
            // never "12,5", whatever the machine's regional settings.
            var json = getCodeJson
                .Replace("##amount##", invoiceAmount.ToString(CultureInfo.InvariantCulture))
                .Replace("##reference##", reference)
                .Replace("##pos_reference##", posReference);

            using (var requestStream = request.GetRequestStream())
            {
                var bytes = Encoding.ASCII.GetBytes(json);
                requestStream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Builds a 256x192 canvas whose middle 192x192 square, starting at x=32, receives the QR
        /// scaled from its full source size. This leaves 32-pixel white margins on the left and
        /// right.
        /// </summary>
        private string FormatQrImage(Image qrImage)
        {
            using (var image = new Bitmap(256, 192))
            {
                using (var graph = Graphics.FromImage(image))
                {
                    // A new Bitmap starts fully transparent, so this fill is what makes the
                    // margins white rather than transparent.
                    graph.FillRectangle(Brushes.White, 0, 0, 256, 192);
                    var from = new RectangleF(0, 0, qrImage.Width, qrImage.Height);
                    var to = new RectangleF(32, 0, 192, 192);
                    graph.DrawImage(qrImage, to, from, GraphicsUnit.Pixel);

                    // The canvas goes through the print image processor at the same 256x192 size.
                    // The result is encoded as BMP and returned as a data URI string, so callers
                    // can store it as text.
                    var posImage = imageProcessor.PrepareForPrinting(image, 256, 192);
                    using (MemoryStream ms = new MemoryStream())
                    {
                        posImage.Save(ms, ImageFormat.Bmp);
                        return "data:image/bmp;base64," + Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// All references go into one query value, joined by commas: references "A" and "B" become
        /// posreference=A,B.
        /// </summary>
        private HttpWebRequest CreateGetMultiStatusRequest(string siteId, IEnumerable<string> posReferences)
        {
            const string getMultiStatus = "/zapperpointofsale/api/payments/GetMultiplePaymentStatusByPosReferences?merchantsiteId={0}&posreference={1}";
            var reference = String.Join(",", posReferences.Select(x => x).ToArray());
            var url = zapperUrl + getMultiStatus.F(siteId, reference);

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json; charset=utf-8";

            // The whole request may take up to 30 seconds, while each read or write on the
            // response stream may take up to 5 seconds.
            request.Timeout = (int)TimeSpan.FromSeconds(30).TotalMilliseconds;
            request.ReadWriteTimeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds;

            return request;
        }

        /// <summary>
        /// Reads the full response body as text and deserialises it. The cast to JObject throws if
        /// the top-level JSON value is not an object.
        /// </summary>
        private ILookup<string, ZapperPayment> ParseStatus(HttpWebRequest request)
        {
            var response = request.GetResponse();
            using (var responseStream = response.GetResponseStream())
            {
                using (var reader = new StreamReader(responseStream))
                {
                    var responseString = reader.ReadToEnd();
                    var json = (JObject)JsonConvert.DeserializeObject(responseString);
                    return FormatData(json);
                }
            }
        }

        /// <summary>
        /// Turns the status JSON into a lookup keyed by each payment's PosReference, keeping only
        /// items whose PaymentStatus is exactly "Success".
        /// </summary>
        private ILookup<string, ZapperPayment> FormatData(JObject json)
        {
            const string success = "Success";

            // Only the first element of the "data" array is read. A missing "data", "Payments" or
            // item field makes the parsing below throw.
            var payments = json["data"][0]["Payments"];
            // invoicePaid excludes the tip: AmountPaid 25.00 with TipAmount 2.00 gives invoicePaid
            // 23.00 and tip 2.00. Each voucher is copied by name and amount.
            var expectedPayments = payments.SelectMany(payment => payment["PaymentItems"]
                .Where(item => item["PaymentStatus"].Value<string>() == success)
                .Select(item => new KeyValuePair<string,ZapperPayment>(
                        key: payment["PosReference"].Value<string>(),
                        value: new ZapperPayment(
                        zapperId: item["ZapperId"].Value<string>(),
                        paymentId: item["PaymentId"].Value<string>(),
                        invoicePaid: item["AmountPaid"].Value<decimal>() - item["TipAmount"].Value<decimal>(),
                        tip: item["TipAmount"].Value<decimal>(),
                        zapperDiscount: item["ZapperDiscountAmount"].Value<decimal>(),
                        customerFullName: item["CustomerFullName"].Value<string>(),
                        vouchers: item["Vouchers"].Select(v => new ZapperVoucher(
                                    name: v["Name"].Value<string>(),
                                    amount: v["Amount"].Value<decimal>())).ToArray())))
                );

            // A reference with several successful items gets several entries under the same key. A
            // reference with none is absent, so Contains on the lookup returns false for it.
            return expectedPayments.ToLookup(x => x.Key, x => x.Value);
        }
    }
}
