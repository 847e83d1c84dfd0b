/*
 * Action display profile for the TABLET POS type, whose quick and common action counts follow the
 * main view grid size. SetActions requires exactly columns minus 2 quick actions and columns times
 * (rows minus 1) common actions. It keeps the select-location and other groups empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Display
{
    public class TabletActionDisplayProfile : ActionDisplayProfile
    {
        #region Constructors

        public TabletActionDisplayProfile()
        {
            // The grid size must be set before the two fills below, because both required lengths
            // are computed from it.
            MainViewActionButtonColumns = 10;
            MainViewActionButtonRows = 4;
            QuickActions = GetNullButtonArray(GetQuickActionsRequiredLength());
            CommonActions = GetNullButtonArray(GetCommonActionsRequiredLength());
        }
        #endregion
        #region Static Methods

        private static IEnumerable<Guid> GetNullButtonArray(int length)
        {
            // Every slot holds the same fixed Guid, and ToArray materializes the sequence so its
            // length is settled when stored.
            return Enumerable.Range(0, length).Select(x => new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}")).ToArray();
        }
        #endregion
        #region Properties

        public override PosType Type
        {
            get { return PosType.TABLET; }
        }

        #endregion
        #region Methods

        public override void SetActions(IEnumerable<Guid> selectLocationActions, IEnumerable<Guid> quickActions, IEnumerable<Guid> commonActions, IEnumerable<Guid> otherActions)
        {
            // The required counts are read from the current grid size, so if columns or rows
            // change after construction, the expected lengths change with them.
            Check.Require(quickActions != null && quickActions.Count() == GetQuickActionsRequiredLength(), "QuickAction debe tener exactamente (MainViewActionButtonColumns - 2) elementos");
            Check.Require(commonActions != null && commonActions.Count() == GetCommonActionsRequiredLength(), $"CommonActions debe tener exactamente (MainViewActionButtonColumns*(MainViewActionButtonRows - 1)) elementos. Se esperaba {GetCommonActionsRequiredLength()} pero había {commonActions.Count()}");
            Check.Require(otherActions == null || !otherActions.Any(), "OtherActions no puede contener ninguna acción");
            Check.Require(selectLocationActions == null || !selectLocationActions.Any(), "SelectLocationActions no puede contener ninguna acción");

            SelectLocationActions = Enumerable.Empty<Guid>();
            QuickActions = quickActions;
            CommonActions = commonActions;
            OtherActions = Enumerable.Empty<Guid>();
        }

        private int GetCommonActionsRequiredLength()
        {
            // For example, 10 columns and 4 rows give 10 * 3 = 30, and the quick length gives 10 -
            // 2 = 8; with a single row the common length is 0.
            return MainViewActionButtonColumns * (MainViewActionButtonRows - 1);
        }

        private int GetQuickActionsRequiredLength()
        {
            return MainViewActionButtonColumns - 2;
        }

        #endregion
    }
}
