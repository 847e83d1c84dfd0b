using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using MimeKit;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The menu preview the administration asks for, printed from the server's MenuPreview template.
    /// </summary>
    public class MenuPreviewTemplateTests : ServerOverHttp
    {
        [Fact]
        public void A_menu_preview_lists_each_group_with_the_products_of_its_category()
        {
            var productId = Query("select ProductId from SaleFormat where Id = " + saleFormatId).Single();
            var category = Send<CreateCategoryResponse>(new CreateCategoryRequest()).Data;
            category.Name.DefaultValue = "Frutas del menú";
            category.ShowInMenuConfiguration = true;
            category.Products = new[] { new ProductInGroupDTO(int.Parse(productId), "Manzana", "Fruta", "") };
            Send<SaveCategoryResponse>(new SaveCategoryRequest { Data = category });
            var categoryId = int.Parse(Query("select Id from Category where Name = 'Frutas del menú'").Single());

            var preview = Send<GetPrintMenuPreviewResponse>(new GetPrintMenuPreviewRequest
            {
                Menu = new MenuConfigurationDTO
                {
                    MenuName = "Menú del día",
                    MenuGroups = new[] { new MenuGroupConfigurationDTO { GroupName = "Postre", ItemsCategoryId = categoryId, MaxItems = 1 } }
                }
            }).Preview;

            Assert.Equal("Menú del día\nPostre\n  Manzana\n<pcut/>", preview.EscPosPreview.Replace("\r\n", "\n").Trim());
        }
    }

    /// <summary>
    /// The mail a take-away customer gets when the order is received, with the delivery module on:
    /// sent by the server to the SMTP server of the order settings' e-mail account, here a listener
    /// on loopback that takes one message.
    /// </summary>
    public class DeliveryNotificationMailTemplateTests : ServerOverHttp
    {
        private readonly TcpListener listener;

        public DeliveryNotificationMailTemplateTests() : this(new TcpListener(IPAddress.Loopback, 0)) { }

        private DeliveryNotificationMailTemplateTests(TcpListener listener) : base(settings =>
        {
            listener.Start();
            settings.EnableDeliveryModule = true;
        })
        {
            this.listener = listener;
        }

        public override void Dispose()
        {
            listener.Stop();
            base.Dispose();
        }

        [Fact]
        public void A_received_take_away_order_mails_the_customer_its_products_and_total()
        {
            var mail = ReceiveOneMail();
            EndTakeAwayOrderOfThreeApples(((IPEndPoint)listener.LocalEndpoint).Port);

            Assert.True(mail.Wait(TimeSpan.FromSeconds(60)), "No mail reached the SMTP server");
            var message = mail.Result;
            Assert.Equal("ana@example.com", message.To.Mailboxes.Single().Address);
            var serial = Query("select Serie, Number from SalesOrder").Single().Split('|');
            var body = message.HtmlBody;
            Assert.Contains("Order: " + serial[0] + "-" + serial[1], body);
            Assert.Contains("<td>3</td><td>Manzana", body);
            Assert.Contains("Total: " + 4.5m.ToString("C2"), body);
            // The order's QR code is sent as a part of the mail, which the body names.
            var qr = message.BodyParts.OfType<MimePart>().Single(p => p.ContentType.MimeType == "image/png");
            Assert.Contains("<img src=\"cid:" + qr.ContentId + "\"", body);
        }

        /// <summary>
        /// The SMTP dialogue of one message, as MailKit speaks it to a server that offers AUTH PLAIN
        /// and no encryption; the message as it arrived. The account sends without disconnecting,
        /// so no QUIT is awaited.
        /// </summary>
        private Task<MimeMessage> ReceiveOneMail()
        {
            return Task.Run(async () =>
            {
                using (var client = await listener.AcceptTcpClientAsync())
                using (var stream = client.GetStream())
                using (var reader = new StreamReader(stream, new UTF8Encoding(false)))
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
                {
                    var data = new StringBuilder();
                    writer.WriteLine("220 localhost");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        var command = line.Split(' ')[0].ToUpperInvariant();
                        if (command == "EHLO") writer.Write("250-localhost\r\n250 AUTH PLAIN\r\n");
                        else if (command == "AUTH") writer.WriteLine("235 ok");
                        else if (command == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            while ((line = reader.ReadLine()) != ".")
                                data.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                            writer.WriteLine("250 ok");
                            break;
                        }
                        else writer.WriteLine("250 ok");
                    }
                    return MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(data.ToString())));
                }
            });
        }
    }
}
