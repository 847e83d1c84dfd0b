/*
 * Wraps a COM cash-handling object, created from a class ID, behind ICashControl. Connect first
 * copies an optional IP from the settings onto the object and then opens the link; the isOpened
 * flag guards against a second Connect and lets Disconnect do nothing when no link is open. Each
 * operation calls one method on the object, which returns a bool and fills ref arguments.
 * CheckResult turns false into a CashControlException that carries the object's own error code and
 * description along with a localized message. Amounts cross the boundary as integer cents
 * (ToCents, ToEuros), and the incomingAmount and outgoingAmount fields are shared ref targets for
 * Collect, Refund, GiveChange and AddChange.
 */
using System;
using System.Windows.Forms;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.Windows.Forms;
using CKEasyV2;
using System.Linq;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;
using CommonRes = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashKeeper
{
    public class CashKeeper : ICashControl
    {
        readonly ICashControlSettingsStore settingsStore;
        readonly IMessageBoxProvider messageBox;
        readonly EasyCashKeeper ck;
        bool isOpened;
        private int incomingAmount;
        private int outgoingAmount;

        public CashKeeper(ICashControlSettingsStore settingsStore, IMessageBoxProvider messageBox)
        {
            this.settingsStore = settingsStore;
            this.messageBox = messageBox;
            ck = (EasyCashKeeper)Activator.CreateInstance(Type.GetTypeFromCLSID(new System.Guid("84A5426E-49F2-4CD8-85EF-AA5AF032F240")));
        }
        
        public void Connect()
        {
            // Throws if a link is already open. isOpened is set only after a successful connect,
            // so a failed Connect can simply be called again.
            Check.Require(!isOpened, "No se puede abrir dos veces la conexión con CashKeeper");

            ConfigureIpIfNeeded();

            CheckResult(ck.Connect(), Localize.Text(Msg.MSG_CONNECTION_WITH_CASHKEEPER_UNAVAILABLE));

            isOpened = true;
        }

        void ConfigureIpIfNeeded()
        {
            CashControlSettings settings = settingsStore.GetSettings();

            // A missing or empty "cashkeeper.ip" leaves the object's current IP untouched.
            string ip = settings.ContainsKey("cashkeeper.ip") ? settings["cashkeeper.ip"] : string.Empty;

            if (!string.IsNullOrEmpty(ip))
            {
                ck.IP = ip;
            }
        }

        public void Disconnect()
        {
            if (isOpened)
            {
                ck.Disconnect();
                isOpened = false;
            }
        }

        public void Collect(decimal quantity, Action<CashControlResult> onSuccess)
        {
            // Charge writes the amount inserted into incomingAmount, and that amount is what gets
            // reported. For example, a charge of 10.00 sent as 1000 cents that takes in 2000
            // reports 20.00.
            CheckResult(ck.Charge(quantity.ToCents(), ref incomingAmount, ref outgoingAmount), 
                Localize.Text(Msg.MSG_COLLECT_OPERATION_COULD_NOT_BE_STARTED));

            onSuccess(new CashControlResult(incomingAmount.ToEuros()));
        }

        public void Refund(decimal quantity, Action<CashControlResult> onSuccess)
        {
            CheckResult(ck.Pay(quantity.ToCents(), ref outgoingAmount), 
                Localize.Text(Msg.MSG_REFUND_OPERATION_COULD_NOT_BE_STARTED));

            // The paid-out amount is negated so that callers see a refund as money leaving the
            // drawer.
            onSuccess(new CashControlResult(-outgoingAmount.ToEuros()));
        }

        public void ShowStatus()
        {
            // Normal mode, with the status result discarded. CloseDay uses the same path in blind
            // mode and forwards the result.
            ShowStatus(CBC_Modes.CBC_Normal, x => { });
        }

        decimal GetChangeAmount()
        {
            int maxAmountToGive = 0;
            string currencies = "";
            string denominations = "";

            CheckResult(ck.GetAmounts(ref denominations, ref currencies, ref maxAmountToGive),
                Localize.Text(Msg.MSG_CANNOT_GET_CHANGE_FROM_CASHKEEPER));

            return maxAmountToGive.ToEuros();
        }

        public decimal GetTotalAmount()
        {
            return GetCollectionAmount() + GetChangeAmount();
        }

        decimal GetCollectionAmount()
        {
            string denominations = "";
            string levelValues = "";

            CheckResult(ck.GetLevels(CKL_Levels.CKL_CashBox, ref denominations, ref levelValues),
                        Localize.Text(Msg.MSG_CANNOT_GET_ACCUMULATED_AMOUNT_FROM_CASHKEEPER));

            // Both strings are comma-separated lists in matching order. For denominations
            // "500,1000" with levels "2,1", the sum is 2*500/100 + 1*1000/100 = 20.
            var denominationValues = denominations.Split(',').Select(Convert.ToDecimal).ToArray();
            var levelValuesArray = levelValues.Split(',').Select(Convert.ToDecimal).ToArray();

            Check.Require(denominationValues.Length == levelValuesArray.Length,
                          "El número de denominaciones y valores no coincide");

            // Each denomination is in cents, so the count times the denomination is divided by 100
            // to give euros.
            return denominationValues.Select((denomination, i) => levelValuesArray[i] * denomination / 100m).Sum();
        }

        public void GiveChange()
        {
            CheckResult(ck.Change(ref incomingAmount, ref outgoingAmount), Localize.Text(Msg.MSG_CANNOT_BE_FOUND_OUT_CASHKEEPER_CHANGE));
        }

        public void CloseDay(Action<CashControlStatusResult> onSuccess)
        {
            ShowStatus(CBC_Modes.CBC_Blind, onSuccess);
        }

        public void AddChange()
        {
            CheckResult(ck.AddChange(ref incomingAmount), Localize.Text(Msg.MSG_CANNOT_BE_FOUND_OUT_CASHKEEPER_CHANGE));
        }

        public void ShowAdvancedOptions()
        {
            CheckResult(ck.Configuration(), Localize.Text(Msg.MSG_CANNOT_BE_FOUND_OUT_CASHKEEPER_CONFIGURATION));
        }

        public void Reset()
        {
            messageBox.Show(Localize.Text(Msg.MSG_CASHKEEPER_OPERATION_NOT_SUPPORTED), 
                            Localize.Text(CommonRes.WARNING), MessageBoxIcon.Warning);
        }

        void CheckResult(bool result, string message)
        {
            if (!result)
            {
                // The exception is built from the object's ErrorCode and ErrorDescription as they
                // stand right after the failed call.
                throw new CashControlException(ck.ErrorCode, ck.ErrorDescription, message);
            }
        }

        void ShowStatus(CBC_Modes mode, Action<CashControlStatusResult> onSuccess)
        {
            int cashBoxAmount = 0;
            int changeInAmount = 0;
            int changeOutAmount = 0;

            CheckResult(ck.CashBoxControl(mode, ref cashBoxAmount, ref changeInAmount, ref changeOutAmount),
                Localize.Text(Msg.MSG_CASH_CONTROL_STATUS_CANNOT_BE_OBTAINED));

            onSuccess(new CashControlStatusResult(changeOutAmount.ToEuros(), cashBoxAmount.ToEuros(), changeInAmount.ToEuros()));
        }
    }
}
