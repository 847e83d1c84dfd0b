/*
 * Builds and sends HTML email notifications about the state of a take-out or delivery order.
 * GetTemplateDataSource flattens the order into a MailTemplateModel, with nested line and add-in
 * models. It wraps the model in a DocumentDataSource named "data", and GetMailContent renders it
 * through the "DeliveryNotificationMail" template in the current language. SendNotification then
 * passes the HTML to BuildMessage, which turns inline base64 images such as the order QR code into
 * linked MIME parts referenced by content id. The finished message goes to the email account for
 * background sending, where a failure is only logged as a warning.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Mailing;
using MimeKit;
using MimeKit.Utils;
using System.IO;
using System;
using CALVILIO.POS.Infrastructure.Extensions;
using log4net;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Infrastructure;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using System.Drawing;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Printing;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class TakeOutNotificationService : ITakeOutNotificationService
    {
        /// <summary>
        /// Serves as both the email subject and the status text in the body. It is built once, when
        /// the type is initialized, so it uses the language current at that moment. A status not
        /// listed here makes the indexer throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<DeliveryStatus, String> STATUS_MESSAGES = new Dictionary<DeliveryStatus, string>()
        {
            { DeliveryStatus.New, Localize.Text(Res.Msg.MSG_EMAIL_SUBJECT_NEW) },
            { DeliveryStatus.Accepted, Localize.Text(Res.Msg.MSG_EMAIL_SUBJECT_ACCEPTED) },
            { DeliveryStatus.Preparing, Localize.Text(Res.Msg.MSG_EMAIL_SUBJECT_PREPARING) },
            { DeliveryStatus.Prepared, Localize.Text(Res.Msg.MSG_EMAIL_SUBJECT_PREPARED) },
            { DeliveryStatus.Delivering, Localize.Text(Res.Msg.MSG_EMAIL_SUBJECT_DELIVERING) },
            { DeliveryStatus.Delivered, Localize.Text(Res.Msg.MSG_EMAIL_SUBJECT_DELIVERED) },
            { DeliveryStatus.Rejected, Localize.Text(Res.Msg.MSG_EMAIL_SUBJECT_REJECTED) }
        };

        /// <summary>
        /// Values are mostly preformatted strings, so the template only substitutes them, and the
        /// Has and Show flags let it hide whole sections.
        /// </summary>
        private class MailTemplateModel
        {
            public string DeliveryNotificationHeader { get; set; }
            public string DeliveryNotificationFooter { get; set; }
            public string OrderNumber { get; set; }
            public string OrderDate { get; set; }
            public string TotalAmount { get; set; }
            public string StatusMessage { get; set; }
            public bool ShowDeliveryTime { get; set; }
            public string PaymentStatus { get; set; }

            public bool ShowDeliveryAddress { get; set; }
            public string CustomerName { get; set; }
            public string DeliveryAddress { get; set; }
            public bool HasCashDiscount { get; set; }
            public string CashDiscount { get; set; }
            public bool HasPercentageDiscount { get; set; }
            public string PercentageDiscount { get; set; }
            /// <summary>
            /// Holds only top-level lines; menu items appear nested under their header's MenuItems.
            /// </summary>
            public LineTemplateModel[] Lines { get; set; }

            public bool HasNotes { get; set; }
            public string Notes { get; set; }
            public string DeliveryNotificationLabel { get; set; }
            public string DeliveryDateTime { get; set; }
            public string AccentColor { get; set; }
            public string BackgrounAccentColor { get; set; }
            /// <summary>
            /// Holds a data URI at render time, which BuildMessage later replaces with a cid
            /// reference.
            /// </summary>
            public string QRImage { get; set; }
        }


        private class LineTemplateModel
        {
            public bool HasPreparationNotes { get; set; }
            public string Quantity { get; set; }
            public string SaleFormatName { get; set; }
            public string TotalAmount { get; set; }
            public string PreparationNotes { get; set; }
            public bool HasCashDiscount { get; set; }
            public string CashDiscount { get; set; }
            public bool HasPercentageDiscount { get; set; }
            public string PercentageDiscount { get; set; }
            public string OfferCode { get; set; }
            public AddinTemplateModel[] Addins { get; set; }
            /// <summary>
            /// Filled only for menu header lines and empty for every other line type.
            /// </summary>
            public LineTemplateModel[] MenuItems { get; set; }
        }

        private class AddinTemplateModel {
            public string SaleFormatName { get; set; }
        }

        private readonly IDocumentBuilder documentBuilder;
        private readonly ILog log;
        private readonly IQRGenerator qrGenerator;

        public TakeOutNotificationService(IDocumentBuilder documentBuilder, ILog log, IQRGenerator qrGenerator)
        {
            this.documentBuilder = documentBuilder;
            this.log = log;
            this.qrGenerator = qrGenerator;
        }

        /// <summary>
        /// Does nothing for a null or empty address. The message is built synchronously; only the
        /// sending runs in the background, and its callback logs the order serial, customer fiscal
        /// name and address.
        /// </summary>
        public void SendNotification(SalesOrder order, EmailAccount emailAccount, string toEmail, TakeOutEmailFormat format)
        {
            if (String.IsNullOrEmpty(toEmail))
                return;

            emailAccount.StartBackroundSending(BuildMessage(toEmail, STATUS_MESSAGES[order.DeliveryStatus], GetMailContent(order, format)),
                new Action<Exception>(ex => log.Warn(("No se ha podido enviar notificación del pedido {0} al cliente '{1}' con email '{2}'").F(order.SerialNumber, order.Customer.FiscalName, toEmail), ex)));
        }

        /// <summary>
        /// Renders the HTML without sending it, taking the header, footer and accent color from the
        /// format.
        /// </summary>
        public String GetMailContent(SalesOrder order, TakeOutEmailFormat format)
        {
            DocumentDataSource templateDataSource = GetTemplateDataSource(order, format.Header, format.Footer, format.AccentColor);
            return documentBuilder.BuildFromFileWithoutRenderers("DeliveryNotificationMail", Localize.CurrentLanguageCode, templateDataSource);
        }

        /// <summary>
        /// The delivery address shows only for delivery orders that were not rejected, and the
        /// delivery time is hidden for rejected or delivered orders. The date text is empty when
        /// there is no delivery date, and Lines skips menu item lines while each line model still
        /// receives the full line list to find its children.
        /// </summary>
        private DocumentDataSource GetTemplateDataSource(SalesOrder order, String header, String footer, Color accentColor)
        {
            var model = new MailTemplateModel
            {
                DeliveryNotificationHeader = header,
                DeliveryNotificationFooter = footer,
                OrderNumber = order.SerialNumber.ToString(),
                PaymentStatus = GetPaymentStatus(order),
                OrderDate = order.Date.ToShortDateString(),
                TotalAmount = order.Ticket.Amount.Total.ToString("C2"),
                ShowDeliveryAddress = order.Type == SalesOrderType.Delivery && order.DeliveryStatus != DeliveryStatus.Rejected,
                CustomerName = order.Customer.FiscalName,
                DeliveryAddress = order.DeliveryAddress.ToString(),
                Lines = order.Ticket.Lines.Where(l => l.Type != SoldProductType.MenuItem).Select(l => GetLineModel(l, order.Ticket.Lines)).ToArray(),
                HasNotes = !string.IsNullOrEmpty(order.Notes),
                Notes = order.Notes,
                StatusMessage = STATUS_MESSAGES[order.DeliveryStatus],
                ShowDeliveryTime = order.DeliveryStatus != DeliveryStatus.Rejected && order.DeliveryStatus != DeliveryStatus.Delivered,
                DeliveryNotificationLabel = order.Type == SalesOrderType.TakeAway ? Localize.Text(Res.Doc.EMAIL_ORDER_TAKE_AWAY_DATE_LBL) : Localize.Text(Res.Doc.EMAIL_ORDER_DELIVERY_DATE_LBL),
                DeliveryDateTime = order.DeliveryDate.HasValue ? order.DeliveryDate.Value.ToString("dd-MMM HH:mm") : "",
                HasCashDiscount = order.Ticket.HasCashDiscount,
                CashDiscount = order.Ticket.CashDiscount.ToString("C2"),
                HasPercentageDiscount = order.Ticket.HasDiscountRate,
                PercentageDiscount = "{0:P} ({1:C2})".F(order.Ticket.DiscountRate, order.Ticket.DiscountPercentageInCash),
                AccentColor = accentColor.ToHexadecimal(),
                BackgrounAccentColor = accentColor.ToRGB(),
                QRImage = GetQRImage("{0}-{1:D6}".F(order.SerialNumber.SerieName, order.SerialNumber.Number))
            };
            return new DocumentDataSource("data", model);
        }

        /// <summary>
        /// The PNG bytes are base64 encoded into a data:image/png URI string, which is the shape
        /// the regex in BuildMessage matches.
        /// </summary>
        private String GetQRImage(String content)
        {
            var qrBytes = qrGenerator.GenerateQR(content).ToPngByteArray();
            return ("data:image/png;base64,{0}").F(Convert.ToBase64String(qrBytes));
        }

        /// <summary>
        /// Rejected orders with payments get the refund label and rejected orders without payments
        /// get an empty string. Otherwise the order counts as paid only when PendingAmount is
        /// exactly zero, so any other value, including a negative one, shows as not paid.
        /// </summary>
        private String GetPaymentStatus(SalesOrder order)
        {
            if (order.DeliveryStatus == DeliveryStatus.Rejected && order.Payments.Any())
                return Localize.Text(Res.Doc.EMAIL_ORDER_REFUND_PAYMENTS_LBL);

            if (order.DeliveryStatus == DeliveryStatus.Rejected)
                return String.Empty;

            return Localize.Text(order.PendingAmount == 0 ? Res.Doc.EMAIL_ORDER_IS_PAID_LBL : Res.Doc.EMAIL_ORDER_IS_NOT_PAID_LBL);
        }

        /// <summary>
        /// Quantity is blank for menu items. Otherwise the "#,###0.###" format drops trailing
        /// zeros, so 2 prints as "2" and 1234.5 as "1,234.5" under an English culture. Menu header
        /// children are built by calling this method again; they are not headers, so their own
        /// MenuItems come back empty.
        /// </summary>
        private LineTemplateModel GetLineModel(TicketLine line, IEnumerable<TicketLine> allLines)
        {
            return new LineTemplateModel
            {
                Quantity = line.Type == SoldProductType.MenuItem ? String.Empty : line.Quantity.ToString("#,###0.###"),
                SaleFormatName = line.Product.SaleFormatName,
                TotalAmount = GetTotalAmount(line, allLines),
                Addins = GetLineAddinsModels(line),
                MenuItems = GetLineMenuItemsModels(line, allLines),
                PreparationNotes = line.Notes,
                HasPreparationNotes = !string.IsNullOrEmpty(line.Notes),
                HasCashDiscount = line.HasCashDiscount,
                CashDiscount = line.CashDiscount.ToString("c"),
                HasPercentageDiscount = line.HasDiscountRate,
                PercentageDiscount = "{0:P} ({1:C2})".F(line.DiscountRate, line.DiscountPercentageInCash),
                OfferCode = line.AppliedOffer.Code
            };
        }

        /// <summary>
        /// Menu items return an empty string because their price is shown on their header. Any
        /// other line adds the totals of lines whose Owner has this line's Id; for example, a
        /// header of 10.00 owning items of 1.50 and 0 yields 11.50 as currency text.
        /// </summary>
        public static String GetTotalAmount(TicketLine line, IEnumerable<TicketLine> allLines)
        {
            if (line.Type == SoldProductType.MenuItem) //Los elementos de menu no tienen precio estos se ven en la propia linea del menu que pertence
                return String.Empty;

            var totalMenu = allLines.Where(l => l.Owner != null && l.Owner.Id == line.Id).Sum(l => l.TotalAmount);
            var total = line.TotalAmount + totalMenu;
            return total.ToString("c");
        }

        /// <summary>
        /// Children keep the order they have in allLines.
        /// </summary>
        private LineTemplateModel[] GetLineMenuItemsModels(TicketLine ticketLine, IEnumerable<TicketLine> allLines)
        {
            if (ticketLine.Type != SoldProductType.MenuHeader)
                return new LineTemplateModel[0];

            return allLines.Where(l => l.Owner != null && l.Owner.Id == ticketLine.Id).Select(l => GetLineModel(l, allLines)).ToArray();
        }

        /// <summary>
        /// Grouping by SaleFormatName collapses duplicates, so two identical add-ins appear once
        /// and their count is lost.
        /// </summary>
        private static AddinTemplateModel[] GetLineAddinsModels(TicketLine l)
        {
            return l.Addins.GroupBy(a => a.SaleFormatName).Select(a => new AddinTemplateModel { SaleFormatName = a.Key }).ToArray();
        }

        /// <summary>
        /// The subject is the status text, and the content is the rendered HTML.
        /// </summary>
        private MimeMessage BuildMessage(String toEmail, String subject, String content)
        {
            var resources = new List<MimePart>();

            // Matches only img tags whose first attribute is src in double quotes with a base64
            // data URI; any other image form is left untouched.
            var imageRegex = new Regex(@"<img src=""data:(?<mimeType>[^;]*);base64,(?<imageContent>[^""]*)""");
            content = imageRegex.Replace(content, match =>
            {
                // Each match gets a fresh content id, so two identical images become two separate
                // parts.
                var resourceId = MimeUtils.GenerateMessageId();
                var resource = new MimePart(match.Groups["mimeType"].Value)
                {
                    Content = new MimeContent(new MemoryStream(Convert.FromBase64String(match.Groups["imageContent"].Value))),
                    ContentId = resourceId,
                    ContentDisposition = new ContentDisposition(ContentDisposition.Inline),
                    ContentTransferEncoding = ContentEncoding.Base64,
                };
                resources.Add(resource);
                // Only the matched prefix is replaced, so the rest of the tag, including its
                // closing, stays intact.
                return $"<img src=\"cid:{resourceId}\"";
            });

            MimeMessage message = new MimeMessage();
            message.To.AddAddresses(toEmail);
            message.Subject = subject;
            var bodyBuilder = new BodyBuilder { HtmlBody = content };
            // Must run after Replace, because the resources list is filled inside the match
            // callback.
            resources.ForEach(image => bodyBuilder.LinkedResources.Add(image));
            message.Body = bodyBuilder.ToMessageBody();

            return message;
        }
    }
}
