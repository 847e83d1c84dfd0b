/*
 * Action display profile for the SMARTPHONE POS type. It keeps a ticket line count between 1 and
 * 5. In SetActions it accepts exactly four quick actions and any non-null set of common actions,
 * while the select-location and other groups must be empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Display
{
    public class SmartphoneActionDisplayProfile : ActionDisplayProfile
    {
        #region Fields

        private int numberOfTicketLines;

        #endregion
        #region Constructors

        public SmartphoneActionDisplayProfile()
        {
            // Starts at 1, the lowest value the NumberOfTicketLines setter accepts, so the field
            // is in range from construction on.
            numberOfTicketLines = 1;
        }

        #endregion
        #region Properties

        public override PosType Type
        {
            get { return PosType.SMARTPHONE; }
        }

        public virtual int NumberOfTicketLines
        {
            get { return numberOfTicketLines; }
            set
            {
                Check.Require(value >= 1 && value <= 5, "El número de líneas de ticket debe estar entre 1 y 5");
                numberOfTicketLines = value;
            }
        }

        #endregion
        #region Methods

        public override void SetActions(IEnumerable<Guid> selectLocationActions, IEnumerable<Guid> quickActions, IEnumerable<Guid> commonActions, IEnumerable<Guid> otherActions)
        {
            Check.Require(quickActions != null && quickActions.Count() == 4, "QuickAction debe contener exactamente 4 elementos");
            Check.Require(commonActions != null, "CommonActions debería ser distinto de null");
            Check.Require(otherActions == null || !otherActions.Any(), "OtherActions no puede contener ninguna acción");
            Check.Require(selectLocationActions == null || !selectLocationActions.Any(), "SelectLocationActions no puede contener ninguna acción");

            // Null or empty inputs for these two groups are replaced by empty sequences, so
            // neither stored group is null after this call.
            SelectLocationActions = Enumerable.Empty<Guid>();
            QuickActions = quickActions;
            CommonActions = commonActions;
            OtherActions = Enumerable.Empty<Guid>();
        }

        #endregion
    }
}
