/*
 * Fixes the web POS action layout to a 6-column by 5-row main view and sizes each action list from
 * those dimensions. The constructor fills every list with a constant placeholder GUID at the
 * required length. SetActions replaces the lists only when each has exactly the expected count and
 * no other actions are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Display
{
    public class WebPosActionDisplayProfile : ActionDisplayProfile
    {
        public WebPosActionDisplayProfile()
        {
            // The grid sizes must be set before the arrays below are built, because the required
            // lengths are computed from them. Six columns give 5 quick actions and 6 × (5 − 1) =
            // 24 common actions.
            MainViewActionButtonColumns = 6;
            MainViewActionButtonRows = 5;

            QuickActions = GetNullButtonArray(GetQuickActionsRequiredLength());
            CommonActions = GetNullButtonArray(GetCommonActionsRequiredLength());
            SelectLocationActions = GetNullButtonArray(GetSelectLocationActionsRequiredLength());
        }

        public override void SetActions(IEnumerable<Guid> selectLocationActions, IEnumerable<Guid> quickActions, IEnumerable<Guid> commonActions,
                                        IEnumerable<Guid> otherActions)
        {
            // Counts are checked exactly, so 4 or 6 quick actions instead of 5 are rejected. All
            // the checks run before any list is assigned.
            Check.Require(quickActions != null && quickActions.Count() == GetQuickActionsRequiredLength(), "QuickAction debe tener exactamente (MainViewActionButtonColumns - 1) elementos");
            Check.Require(commonActions != null && commonActions.Count() == GetCommonActionsRequiredLength(), "CommonActions debe tener exactamente (MainViewActionButtonColumns*(MainViewActionButtonRows - 1)) elementos. " +
                                                                                                              $"Se esperaba {GetCommonActionsRequiredLength()} pero había {commonActions.Count()}");
            Check.Require(otherActions == null || !otherActions.Any(), "OtherActions debe tener alguna acción configurada");

            Check.Require(selectLocationActions != null && selectLocationActions.Count() == GetSelectLocationActionsRequiredLength(),
                          "SelectLocationActions debe tener exactamente (SelectLocationActionButtonColumns*SelectLocationActionButtonRows) elementos. " +
                          $"Se esperaba {GetSelectLocationActionsRequiredLength()} pero había {selectLocationActions.Count()}");

            SelectLocationActions = selectLocationActions;
            QuickActions = quickActions;
            CommonActions = commonActions;
            OtherActions = otherActions;
        }

        private static IEnumerable<Guid> GetNullButtonArray(int length)
        {
            // Every slot gets the same constant GUID, so an unconfigured profile still has lists
            // of the required lengths.
            return Enumerable.Range(0, length).Select(x => new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}")).ToArray();
        }

        public override PosType Type
        {
            get { return PosType.POS; }
        }

        private int GetCommonActionsRequiredLength()
        {
            return MainViewActionButtonColumns*(MainViewActionButtonRows - 1);
        }

        private int GetQuickActionsRequiredLength()
        {
            return MainViewActionButtonColumns - 1;
        }

        private int GetSelectLocationActionsRequiredLength()
        {
            // The select-location size uses the SelectSaleLocationView dimensions inherited from
            // the base class, which this class does not set.
            return SelectSaleLocationViewActionButtonColumns*SelectSaleLocationViewActionButtonRows;
        }
    }
}
