/*
 * Validates one sale format of a product, picked by index, inside a transaction that it rolls back
 * once validation returns. The validator's notification messages are then copied into DTOs with
 * their property name and text. Unlike the other handlers, this one overrides Handle and manages
 * the transaction itself.
 */
using System.Linq;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class ValidateSaleFormatHandler : AbstractMessageHandler<ValidateSaleFormatRequest>
    {
        private readonly ISaleFormatValidator validator;


        public ValidateSaleFormatHandler(ISaleFormatValidator validator)
        {
            this.validator = validator;
        }


        public override AbstractMessage Handle(ValidateSaleFormatRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                Notification notification = validator.Validate(message.Product, message.SaleFormatIndex);
                // Rolling back discards any changes made within the transaction during validation.
                // The response is built afterwards from the notification already held in memory.
                transaction.Rollback();

                return new ValidateSaleFormatResponse
                {
                    Notification = new NotificationDTO
                    {
                        Messages = notification.GetAllMessages().Select(x => new NotificationMessageDTO
                        {
                            PropertyName = x.PropertyName,
                            MessageText = x.MessageText,
                        }).ToArray(),
                    }
                };
            }
        }
    }
}
