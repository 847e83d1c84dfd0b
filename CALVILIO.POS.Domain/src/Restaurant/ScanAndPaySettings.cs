/*
 * Scan-and-pay order settings: add a split-payment flag, always report the ScanAndPay type, and
 * keep table-companion prompting off.
 */
using CALVILIO.POS.Common.Delivery;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class ScanAndPaySettings : SmartMenuOrderSettings
    {
        public virtual bool AllowSplitPayments { get; set; }

        public override bool AskForTableCompanions
        {
            get { return false;  }
            // Assignments are discarded, so the getter keeps returning false.
            set { return; }
        }

        public override SmartMenuOrderSettingsType Type
        {
            get { return SmartMenuOrderSettingsType.ScanAndPay;  }
        }

    }
}
