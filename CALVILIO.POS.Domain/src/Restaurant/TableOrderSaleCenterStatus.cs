/*
 * An immutable snapshot of whether table ordering is enabled for one sale center, with the message
 * to show; its constructor validates the inputs and fills in a default message.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res.Msg;
using static CALVILIO.POS.Common.Localization.Localize;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class TableOrderSaleCenterStatus
    {
        private readonly int saleCenterId;
        private readonly string saleCenterName;
        private readonly string message;
        private readonly bool enabled;

        public TableOrderSaleCenterStatus(int saleCenterId, string saleCenterName, bool enabled, string message)
        {
            Check.Require(saleCenterId > 0, "saleCenterId > 0");
            Check.Require(!String.IsNullOrEmpty(saleCenterName), "saleCenterName != null");
            // A null message fails this check, but an empty one is accepted and replaced below, so
            // callers pass "" to request the default text.
            Check.Require(message != null, "El mensaje no puede ser nulo");

            this.saleCenterId = saleCenterId;
            this.saleCenterName = saleCenterName;
            // Example: saleCenterName "Terrace" with message "" stores the localized default
            // suspend message built from "Terrace"; any non-empty message is kept as given.
            this.message = String.IsNullOrEmpty(message)? Text(MSG_DEFAULT_SUSPEND_TABLE_ORDER_MESSAGE, saleCenterName) : message;
            this.enabled = enabled;
        }

        public int SaleCenterId => saleCenterId;

        public string SaleCenterName => saleCenterName;

        public string Message => message;

        public bool Enabled => enabled;
    }
}
