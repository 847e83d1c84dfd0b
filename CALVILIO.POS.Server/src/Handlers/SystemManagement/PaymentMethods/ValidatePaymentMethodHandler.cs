/*
 * Checks a payment method edition DTO without changing anything. It adds one notification, keyed
 * by property name, for each rule the data breaks. It checks that the style text and name are
 * non-empty, that the name has no colon and is unique, and the tip-related and refund-voucher
 * rules. The transaction is opened to read the existing methods for the uniqueness check. An empty
 * message list means the data passed every rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PaymentMethods
{
    public class ValidatePaymentMethodHandler : AbstractMessageHandler<ValidatePaymentMethodRequest>
    {
        private readonly IPaymentMethodRepository repository;

        public ValidatePaymentMethodHandler(IPaymentMethodRepository repository)
        {
            this.repository = repository;
        }

        public override AbstractMessage Handle(ValidatePaymentMethodRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var allMethods = repository.FindAll();

                List<NotificationMessageDTO> messages = new List<NotificationMessageDTO>();

                // Because of Trim, a style text made only of spaces counts as empty.
                if (string.IsNullOrEmpty(message.Data.Style.Text.DefaultValue.Trim()))
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = "Style.Text", MessageText = Localize.Text(Msg.MSG_PAYMENT_METHOD_STYLE_TEXT_SHOULD_NOT_BE_EMPTY) });
                }

                // The name rules are chained with else-if, so at most one Name message is added.
                // An empty name reports only emptiness, and a name with a colon is not also
                // checked for uniqueness.
                if (string.IsNullOrEmpty(message.Data.Name.DefaultValue.Trim()))
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_PAYMENT_METHOD_NAME_SHOULD_NOT_BE_EMPTY) });
                }
                else if (message.Data.Name.DefaultValue.Trim().Contains(":"))
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_PAYMENT_METHOD_NAME_SHOULD_NOT_CONTAINS_COLON) });
                }
                else if (allMethods.Any(p => p.Name.ToLower() == message.Data.Name.DefaultValue.Trim().ToLower() && p.Id != message.Data.Id))
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_PAYMENT_METHOD_NAME_SHOULD_BE_UNIQUE) });
                }

                // Extracting the tip from the cash drawer is only accepted when tips are
                // registered.
                if (!message.Data.RegisterTip && message.Data.ExtractTipFromCashdrawer)
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = "ExtractTipFromCashdrawer", MessageText = Localize.Text(Msg.MSG_EXTRACT_FROM_CASHDRAWER_MUST_REGISTER_TIP) });
                }

                // IncludeTipInBalance needs both IncludeInBalance and RegisterTip. If both are
                // missing, two messages are added under the same property.
                if (message.Data.IncludeTipInBalance)
                {
                    if (!message.Data.IncludeInBalance)
                    {
                        messages.Add(new NotificationMessageDTO { PropertyName = "IncludeTipInBalance", MessageText = Localize.Text(Msg.MSG_INCLUDE_TIP_IN_BALANCE_MUST_INCLUDE_IN_BALANCE) });
                    }
                    if (!message.Data.RegisterTip)
                    {
                        messages.Add(new NotificationMessageDTO { PropertyName = "IncludeTipInBalance", MessageText = Localize.Text(Msg.MSG_INCLUDE_TIP_IN_BALANCE_MUST_REGISTER_TIP) });
                    }
                }

                // The three refund-voucher checks are independent, so a voucher that registers
                // tips, disallows refunds and uses the card processor gets all three messages.
                if (message.Data.IsRefundVoucher && message.Data.RegisterTip)
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = "IsRefundVoucher", MessageText = Localize.Text(Msg.MSG_REFUND_VOUCHER_CANNOT_REGISTER_TIP) });
                }

                if (message.Data.IsRefundVoucher && !message.Data.IsValidForRefund)
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = "IsRefundVoucher", MessageText = Localize.Text(Msg.MSG_REFUND_VOUCHER_MUST_ALLOW_REFUNDS) });
                }

                if (message.Data.IsRefundVoucher && message.Data.UseCardProcessor)
                {
                    messages.Add(new NotificationMessageDTO { PropertyName = "IsRefundVoucher", MessageText = Localize.Text(Msg.MSG_REFUND_VOUCHER_CANNOT_USE_CARD_PROCESSOR) });
                }

                ValidatePaymentMethodResponse response = new ValidatePaymentMethodResponse();
                // The response always carries a notification, and its Messages array is empty when
                // nothing failed.
                response.Notification = new NotificationDTO { Messages = messages.ToArray() };
                // Commit runs even though this handler writes nothing; it only closes the read
                // transaction.
                transaction.Commit();
                return response;
            }
        }
    }
}
