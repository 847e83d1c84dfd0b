/*
 * Creates or updates a payment method inside one transaction. GetPaymentMethod loads or creates
 * the entity and copies every field from the edition DTO. It also clears four single-owner flags
 * on all other methods, and it resolves POS groups and the required customer type. Handle then
 * saves the method and stores its translatable name and style under keys derived from its Id. It
 * writes an audit event with details and commits. The name and style steps must follow Save
 * because their keys depend on the method's Id.
 */
using System;
using System.Linq;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.Stack.Persistence;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PaymentMethods
{
    public class SavePaymentMethodHandler : AbstractMessageHandler<SavePaymentMethodRequest>
    {
        private readonly IPaymentMethodRepository repository;
        private readonly IStyleService styleService;
        private readonly IAuditEventDAO auditory;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly ICustomerTypeRepository customerTypeRepository;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public SavePaymentMethodHandler(IPaymentMethodRepository repository,
                IAuditEventDAO auditory,
                IStyleService styleService,
                IPosGroupRepository posGroupRepository,
                ICustomerTypeRepository customerTypeRepository,
                ITranslatableStringDAO translatableStringDAO)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.styleService = styleService;
            this.posGroupRepository = posGroupRepository;
            this.customerTypeRepository = customerTypeRepository;
            this.translatableStringDAO = translatableStringDAO;
        }

        public override AbstractMessage Handle(SavePaymentMethodRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                PaymentMethod method = GetPaymentMethod(message.Data);

                // The translatable name key is built from method.Id, which is why this Save comes
                // before the name step too.
                repository.Save(method);

                // The lambda lets the translation DAO write a value back into the method's Name,
                // replacing the trimmed default value set in GetPaymentMethod.
                translatableStringDAO.Save(DBTranslationKeys.PaymentMethodName(method.Id), message.Data.Name, x => method.Name = x);

                // The style text key is also built from the method Id, so it is computed after the save.
                styleService.Synchronize(DBTranslationKeys.PaymentMethodStyleText(method.Id), message.Data.Style, method.Style);

                // The audit text uses the method's audit string, and the details come from
                // Services.Audit.Details of the updated entity.
                auditory.Register(Services.Audit.Event(Bus.Security.DTOs.AuditEventType.PaymentMethod_Save, message)
                                .Text(Msg.MSG_PAYMENT_METHOD_SAVED, Services.Audit.String(method))
                                .Details(Services.Audit.Details(method)));

                // Commit is the last step. If any earlier call throws, the using block disposes
                // the transaction without this Commit being reached.
                transaction.Commit();
            }

            return new SavePaymentMethodResponse();
        }

      

        /// <summary>
        /// An Id of 0 means a new method. Any other Id loads the stored method so its fields are
        /// overwritten in place. The Name copied here is the default value trimmed, so " Cash "
        /// becomes "Cash".
        /// </summary>
        private PaymentMethod GetPaymentMethod(Bus.SystemManagement.DTOs.PaymentMethodForEditionDTO data)
        {
            PaymentMethod method = data.Id == 0 ? new PaymentMethod() : repository.FindById(data.Id);
            method.AllowOverPaid = data.AllowOverPaid;
            method.GiveChange = data.GiveChange;
            method.IncludeInBalance = data.IncludeInBalance;
            method.Name = data.Name.DefaultValue.Trim();
            method.OpenCashDrawer = data.OpenCashDrawer;
            method.RegisterTip = data.RegisterTip;
            method.AllowExtraInformation = data.AllowExtraInformation;
            method.UseCardProcessor = data.UseCardProcessor;
            method.IsValidForPurchase = data.IsValidForPurchase;
            method.IsValidForSale = data.IsValidForSale;
            method.IsValidForPhoneOrder = data.IsValidForPhoneOrder;
            method.UseAsDeliveryPersonBalance = data.UseAsDeliveryPersonBalance;
            method.ExtractTipFromCashdrawer = data.ExtractTipFromCashdrawer;
            method.Priority = data.Priority;
            method.UseAsOnlineReservationPayment = data.UseAsOnlineReservationPayment;
            method.MaxAllowedPayment = data.MaxAllowedPayment;
            method.IncludeTipInBalance = data.IncludeTipInBalance;
            method.IsRefundVoucher = data.IsRefundVoucher;
            method.IsValidForRefund = data.IsValidForRefund;
            
            // All methods are loaded so the exclusive flags below can be taken away from every
            // other method.
            IList<PaymentMethod> allMethods = repository.FindAll();

            // UseCardProcessor, UseAsOnlineReservationPayment, UseAsDeliveryPersonBalance and
            // IsRefundVoucher are each kept on at most one method. For example, if method 4 uses
            // the card processor and method 7 is saved with it, method 4's flag becomes false. A
            // flag left unset on this method changes no other method.
            if (method.UseCardProcessor)
            {
                allMethods.Where(x => x.Id != method.Id).Each(x => x.UseCardProcessor = false);
            }
            if (method.UseAsOnlineReservationPayment)
            {
                allMethods.Where(x => x.Id != method.Id).Each(x => x.UseAsOnlineReservationPayment = false);
            }
            if (method.UseAsDeliveryPersonBalance)
            {
                allMethods.Where(x => x.Id != method.Id).Each(x => x.UseAsDeliveryPersonBalance = false);
            }
            if (method.IsRefundVoucher)
            {
                allMethods.Where(x => x.Id != method.Id).Each(x => x.IsRefundVoucher = false);
            }

            // Each posted group is resolved by Id. Ids that the repository does not find are
            // dropped by the null filter, so posting groups 3 and 99, where 99 is unknown, keeps
            // only group 3.
            PosGroup[] posGroups = data.ValidPosGroups
                .Select(x => posGroupRepository.FindById(x.Id))
                .Where(x => x != null)
                .ToArray();
            
            method.ValidForAllPosGroups = data.ValidForAllPosGroups;
            // Clearing before adding replaces the method's POS groups with the posted set instead
            // of merging them with the old one.
            method.ClearPosGroups();
            method.AddPosGroups(posGroups);
            method.RequireCustomer = data.RequireCustomer;
            // Only a positive customer type Id triggers a lookup. An Id of 0 or below sets
            // CustomerType.Null.
            method.RequiredCustomerType = (data.RequiredCustomerType.Id > 0) ? customerTypeRepository.FindById(data.RequiredCustomerType.Id) : CustomerType.Null;

            return method;
        }
    }
}
