/*
 * Imports payment methods from an integration document into the restaurant database, one model at
 * a time through the base Importer, then checks rules that span all records. SaveItem loads the
 * entity by id, or creates one with default flags and replicates it under that id. It then applies
 * each field the document supplied, validates the tip and voucher combinations, and resolves the
 * customer type from the shared GlobalData. Finally it flushes and evicts the entity.
 * AfterSaveItems then scans every non-deleted payment method and gathers all violations into one
 * failure message instead of stopping at the first.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{

    using System;
    using System.Linq;
    using System.Text;
    using NHibernate;
    using Common;
    using Extensions;
    using Common.Localization;
    using static Common.Localization.Res;
    using Domain.Restaurant;
    using Infrastructure.Configuration;
    using Stack.Persistence;
    using Infrastructure.NHUtils;
    using log4net;

    public class PaymentMethodImporter<TDocument> : Importer<TDocument, PaymentMethodModel>
    {
        public PaymentMethodImporter(ILog logger, IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader, Infrastructure.System.IObjectPersister<ServerSettings> settingsStore) : base(logger, validator, reader, settingsStore)
        {
        }

        protected override string ElementName => "PaymentMethods";
        protected override string FormatErrorMessage(PaymentMethodModel item) =>
            Localize.Text(Msg.MSG_ERROR_WHILE_IMPORTING_PAYMENT_METHOD, item.Id, item.Name);

        /// <summary>
        /// A model whose DeletionDate was omitted, or present but empty, gets DateTime.MaxValue as
        /// its key, the largest DateTime, so it sorts after every model carrying a real deletion
        /// date.
        /// </summary>
        protected override Func<PaymentMethodModel, object> SortExpression => x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue;

        protected override void SaveItem(PaymentMethodModel model, GlobalData global)
        {
            // Id 1 is refused before any database access, and the whole item fails with an
            // ArgumentException; the localized message names it as the cash payment method.
            if (model.Id == 1) throw new ArgumentException(Localize.Text(Msg.MSG_CASH_PAYMENT_METHOD_CANNOT_BE_IMPORTED));

            // NHibernate's Get returns null when no row has this id, which is the only case that
            // takes the creation branch.
            var method = UnitOfWork.CurrentSession.Get<PaymentMethod>(model.Id);

            if (method == null)
            {
                // The document's id is kept as the entity id rather than letting the database
                // assign one, so later imports with the same id find this row.
                method = new PaymentMethod(model.Name).SetIdFromIntegrationServices(model.Id);

                // Set before Replicate so the inserted row already carries the document's deletion
                // date.
                UpdateDeletionDate(method, model.DeletionDate);

                // DEFAULT VALUES
                method.AllowOverPaid = true;
                // These defaults only survive for fields the document omits, because the IfPresent
                // calls below overwrite every field that was supplied.
                method.AllowExtraInformation = false;
                method.GiveChange = true;
                method.IncludeInBalance = false;
                method.OpenCashDrawer = true;
                method.RegisterTip = false;
                method.IsValidForPurchase = true;
                method.IsValidForSale = true;
                method.RequireCustomer = false;
                method.IncludeTipInBalance = false;
                method.IsRefundVoucher = false;
                method.IsValidForRefund = true;

                // Replicate inserts the entity with its preset id; ReplicationMode.Exception makes
                // NHibernate throw instead of overwriting if a row with that id already exists.
                UnitOfWork.CurrentSession.Replicate(method, ReplicationMode.Exception);
            }


            // Name is always overwritten, while every IfPresent field is copied only when its
            // element appeared, so an update that omits a field keeps the stored value.
            method.Name = model.Name;
            UpdateDeletionDate(method, model.DeletionDate);
            model.AllowExtraInformation.IfPresent(x => method.AllowExtraInformation = x);
            model.AllowOverPaid.IfPresent(x => method.AllowOverPaid = x);
            model.GiveChange.IfPresent(x => method.GiveChange = x);
            model.IncludeInBalance.IfPresent(x => method.IncludeInBalance = x);
            model.IncludeTipInBalance.IfPresent(x => method.IncludeTipInBalance = x);
            model.OpenCashDrawer.IfPresent(x => method.OpenCashDrawer = x);
            model.RegisterTip.IfPresent(x => method.RegisterTip = x);
            model.ButtonText.IfPresent(text => method.Style.Text = text);
            model.Color.IfPresent(color => method.Style.BackColor = color);
            model.IsValidForSale.IfPresent(validForSale => method.IsValidForSale = validForSale);
            model.IsValidForPurchase.IfPresent(validForPurchase => method.IsValidForPurchase = validForPurchase);
            model.ExtractTipFromCashdrawer.IfPresent(extractTip => method.ExtractTipFromCashdrawer = extractTip);
            model.Priority.IfPresent(priority => method.Priority = priority);
            model.RequireCustomer.IfPresent(require => method.RequireCustomer = require);
            model.IsValidForPhoneOrder.IfPresent(valid => method.IsValidForPhoneOrder = valid);
            model.IsValidForRefund.IfPresent(valid => method.IsValidForRefund = valid);
            model.IsRefundVoucher.IfPresent(isVoucher => method.IsRefundVoucher = isVoucher);

            // Both checks run after all fields are merged, so they test the combined
            // stored-plus-imported state; for example, an existing method with RegisterTip set
            // fails if the document only adds IsRefundVoucher.
            AssertTipParamsAreValid(method);
            AssertVoucherValid(method);

            // These two fields are three-state, so they are handled by helpers instead of
            // IfPresent.
            SetRequiredCustomerType(model, global, method);
            SetMaxAllowedPayment(model, method);

            // Flush must come before Evict: once evicted, pending changes to the entity would no
            // longer be written by the session.
            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Evict(method); //stops NHibernate of handling the entity and automatically persisting its state
        }

        private void AssertVoucherValid(PaymentMethod method)
        {
            // Rejects a method that both registers tips and is the refund voucher.
            if (method.RegisterTip && (method.IsRefundVoucher))
                throw new ArgumentException(Localize.Text(Msg.MSG_PAYMENT_METHOD_SHOULD_NOT_REGISTER_TIP_IF_IS_VALID_FOR_VOUCHER, method.Name));
        }

        private static void AssertTipParamsAreValid(PaymentMethod method)
        {
            // IncludeTipInBalance needs both RegisterTip and IncludeInBalance; for example, true,
            // true, false throws, while IncludeTipInBalance false skips the check entirely.
            if (!method.IncludeTipInBalance) return;
            if (!method.RegisterTip || !method.IncludeInBalance)
                throw new ArgumentException(Localize.Text(
                    Msg.MSG_PAYMENT_METHOD_SHOULD_BE_INCLUDED_IN_BALANCE_AND_REGISTER_TIP_TO_BE_ABLE_TO_INCLUDE_TIP_IN_BALANCE,
                    method.Name));
        }

        private static void SetMaxAllowedPayment(PaymentMethodModel model, PaymentMethod method)
        {
            // Absent leaves the current limit untouched, present but empty clears it to null, and
            // a value replaces it.
            if (!model.MaxAllowedPayment.IsPresent) return;

            if (!model.MaxAllowedPayment.HasValue)
                method.MaxAllowedPayment = null;
            else method.MaxAllowedPayment = model.MaxAllowedPayment.Value;
        }

        private static void SetRequiredCustomerType(PaymentMethodModel model, GlobalData global, PaymentMethod method)
        {
            // Absent keeps the current type, while present but empty sets the CustomerType.Null
            // object rather than a null reference.
            if (!model.RequiredCustomerTypeId.IsPresent) return;

            if (!model.RequiredCustomerTypeId.HasValue)
            {
                method.RequiredCustomerType = CustomerType.Null;
                return;
            }

            // Looked up among the customer types in GlobalData rather than through the session;
            // SingleOrDefault throws if two types share the id.
            var currentCustomerType =
                global
                    .CustomerTypes
                    .SingleOrDefault(x => x.Id == model.RequiredCustomerTypeId.Value);
            // An unknown id fails the item with a message naming the type id and the method's id
            // and name.
            if (currentCustomerType == null)
                throw new ArgumentException(Localize.Text(Msg.MSG_INVALID_CUSTOMER_TYPE_ID_FOR_PAYMENT_METHOD,
                    model.RequiredCustomerTypeId.Value, method.Id, method.Name));

            method.RequiredCustomerType = currentCustomerType;
        }

        /// <summary>
        /// Runs once after all items are saved and queries every PaymentMethod row, not only the
        /// imported ones; flags such as UseCardProcessor, which this importer never sets, come from
        /// existing data.
        /// </summary>
        protected override ImportResult AfterSaveItems(System.Collections.Generic.IEnumerable<PaymentMethodModel> items, GlobalData global)
        {
            var errorMessages = new StringBuilder();

            var paymentMethods =
                UnitOfWork.CurrentSession.List<PaymentMethod>().Where(x => x.DeletionDate.HasValue == false).ToArray();

            // At most one non-deleted method may hold each of the four role flags. The same array
            // variable is reused for every check, and each violation adds one line listing the
            // offending names; for example, two refund vouchers named A and B produce a line
            // containing "A,B".
            var methodsAsCardProcessor =
                paymentMethods.Where(x => x.UseCardProcessor)
                    .Select(x => x.Name)
                    .ToArray();
            if (methodsAsCardProcessor.Length > 1)
                errorMessages.AppendLine(Localize.Text(Msg.MSG_INVALID_UNIQUE_PAYMENT_METHOD_FOR_CARD_PROCESOR,
                    string.Join(",", methodsAsCardProcessor)));

            methodsAsCardProcessor = paymentMethods.Where(x => x.UseAsOnlineReservationPayment).Select(x => x.Name).ToArray();
            if (methodsAsCardProcessor.Length > 1)
                errorMessages.AppendLine(Localize.Text(Msg.MSG_INVALID_UNIQUE_PAYMENT_METHOD_FOR_ONLINE_RESERVATION,
                    string.Join(",", methodsAsCardProcessor)));

            methodsAsCardProcessor = paymentMethods.Where(x => x.UseAsDeliveryPersonBalance).Select(x => x.Name).ToArray();
            if (methodsAsCardProcessor.Length > 1)
                errorMessages.AppendLine(Localize.Text(Msg.MSG_INVALID_UNIQUE_PAYMENT_METHOD_FOR_DELIVERY_PERSON,
                    string.Join(",", methodsAsCardProcessor)));

            methodsAsCardProcessor = paymentMethods.Where(x => x.IsRefundVoucher).Select(x => x.Name).ToArray();
            if (methodsAsCardProcessor.Length > 1)
                errorMessages.AppendLine(Localize.Text(Msg.MSG_INVALID_UNIQUE_PAYMENT_METHOD_FOR_REFUND_VOUCHER,
                    string.Join(",", methodsAsCardProcessor)));

            // The threshold here is zero, not one: any method that extracts tips from the cash
            // drawer without registering them is an error on its own.
            methodsAsCardProcessor = paymentMethods.Where(x => x.RegisterTip == false && x.ExtractTipFromCashdrawer).Select(x => x.Name).ToArray();
            if (methodsAsCardProcessor.Length > 0)
                errorMessages.AppendLine(Localize.Text(Msg.MSG_INVALID_PAYMENT_METHODS_WITH_NOT_REGISTER_TIP_AND_EXTRACT_TIP,
                    string.Join(",", methodsAsCardProcessor)));

            var errorMessage = errorMessages.ToString();
            // Every collected line goes into a single Failure; an empty builder yields Valid.
            return !string.IsNullOrEmpty(errorMessage) ? ImportResult.Failure(errorMessage) : ImportResult.Valid();
        }
    }
}
