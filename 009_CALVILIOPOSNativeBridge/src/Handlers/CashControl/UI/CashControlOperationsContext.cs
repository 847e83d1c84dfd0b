using System.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;

public class CashControlOperationsContext
{
    public CashControlOperationsContext(
        OnAmountChanged onAmountChanged,
        CALVILIO.POS.Common.Security.Permission[] permissions)
    {
        CALVILIO.Common.DBC.Check.Require(permissions != null, "Los permisos no pueden ser nulos");

        OnAmountChanged = onAmountChanged;
        CanShowStatus = permissions.Contains(CALVILIO.POS.Common.Security.Permission.CONSOLIDATED);
        CanAddChange = permissions.Contains(CALVILIO.POS.Common.Security.Permission.ADD_CASH);
        CanShowAdvancedOptions = permissions.Contains(CALVILIO.POS.Common.Security.Permission.SHOW_CASH_CONTROL_ADVANCED_OPTIONS);
        CanReset = permissions.Contains(CALVILIO.POS.Common.Security.Permission.RESET_CASH_CONTROL);
    }

    public CashControlOperationsContext(
        OnAmountChanged onAmountChanged,
        bool canShowStatus,
        bool canAddChange,
        bool canShowAdvancedOptions,
        bool canReset)
    {
        OnAmountChanged = onAmountChanged;
        CanShowStatus = canShowStatus;
        CanAddChange = canAddChange;
        CanShowStatus = canShowStatus;
        CanReset = canReset;
        CanShowAdvancedOptions = canShowAdvancedOptions;
    }

    public OnAmountChanged OnAmountChanged { get; }
    public bool CanShowStatus { get; }
    public bool CanAddChange { get; }
    public bool CanShowAdvancedOptions { get; }
    public bool CanReset { get; }
}
