/*
 * Builds a preview of the take-out notification mail. A sample sales order of the requested order
 * type is generated, and the notification service renders mail content for it using the header,
 * footer and accent colour sent in the request. The format object is built from the request alone
 * rather than from stored settings, the rendered text is the only thing returned, and the shown
 * code saves nothing.
 */
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for take-out notification
    /// </summary>
    public class GetDeliveryNotificationMailSampleContentHandler : AutoCommitMessageHandler<GetDeliveryNotificationMailSampleContentRequest>
    {
        private readonly ITakeOutNotificationService service = null;

        /// <summary>
        /// Base constructor for delivery notification mail sample content handler.
        /// </summary>
        /// <param name="service">Delivery notification service.</param>
        public GetDeliveryNotificationMailSampleContentHandler(ITakeOutNotificationService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(GetDeliveryNotificationMailSampleContentRequest request)
        {
            // The order comes from SampleDocuments rather than from a repository, and only
            // request.OrderType selects what kind of order it is.
            SalesOrder order = SampleDocuments.CreateSalesOrder(request.OrderType);
            // A fresh format is created on each call from the request fields; none of its other
            // properties are set here.
            string content = this.service.GetMailContent(order, new Domain.Restaurant.TakeOutEmailFormat()
            {
                Header = request.MailHeader,
                Footer = request.MailFooter,
                AccentColor = request.AccentColor
            });
            return new GetDeliveryNotificationMailSampleContentResponse()
            {
                MailContent = content,
            };
        }
    }
}
