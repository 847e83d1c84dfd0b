/*
 * Carries the amount-change hook and four capability flags into the cash-control operations flow.
 * It is built either from explicit booleans or from a permission array, and its properties are
 * read-only after construction.
 */
using System.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;

public class CashControlOperationsContext
{
    public CashControlOperationsContext(
        OnAmountChanged onAmountChanged,
        CALVILIO.POS.Common.Security.Permission[] permissions)
    {
        // Guards the Contains calls below against a null permission array.
        CALVILIO.Common.DBC.Check.Require(permissions != null, "Los permisos no pueden ser nulos");

        OnAmountChanged = onAmountChanged;
        // CanShowStatus and CanShowAdvancedOptions are both derived from the same permission, so
        // granting CashControl_CashControlOperations turns on both flags.
        CanShowStatus = permissions.Contains(CALVILIO.POS.Common.Security.Permission.CashControl_CashControlOperations);
        CanAddChange = permissions.Contains(CALVILIO.POS.Common.Security.Permission.CashControl_GiveChange);
        CanShowAdvancedOptions = permissions.Contains(CALVILIO.POS.Common.Security.Permission.CashControl_CashControlOperations);
        CanReset = permissions.Contains(CALVILIO.POS.Common.Security.Permission.CashControl_Reset);
    }

    public CashControlOperationsContext(
        OnAmountChanged onAmountChanged,
        bool canShowStatus,
        bool canAddChange,
        bool canShowAdvancedOptions,
        bool canReset)
    {
        // The flags are stored exactly as passed, with no permission lookup.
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
