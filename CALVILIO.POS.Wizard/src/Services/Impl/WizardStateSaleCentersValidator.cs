/*
 * Validates sale centers in three passes: at least one named center must exist, names must be
 * unique, and each row's name and location count must agree. If no named center exists, only that
 * message is returned and the later passes are skipped. Messages are keyed by SaleCenters[i].Name
 * or SaleCenters[i].NumberOfLocations.
 */
using System.Collections.Generic;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class WizardStateSaleCentersValidator : IWizardStateSaleCentersValidator
    {
        #region IValidator<WizardState> Members

        public Notification Validate(WizardState state)
        {
            var notification = new Notification();
            EnsureThatExistsAtLeastOneSaleCenter(state,
                                                 notification);

            // Stops with just the missing-center message; the uniqueness and row checks run only
            // after this check passes.
            if (!notification.IsValid)
            {
                return notification;
            }

            EnsureThatNamesAreUnique(state,
                                     notification);

            // Row checks run for every index, so one row can receive both a duplicate-name message
            // and a location message.
            for (int i = 0;
                 i < state.SaleCenters.Length;
                 i++)
            {
                EnsureThatSaleCenterIsValid(i,
                                            state.SaleCenters[i],
                                            notification);
            }

            return notification;
        }

        #endregion

        private static void EnsureThatNamesAreUnique(WizardState state,
                                                    Notification notification)
        {
            for (int i = 0;
                 i < state.SaleCenters.Length;
                 i++)
            {
                if (IsDuplicated(state.SaleCenters,
                                 state.SaleCenters[i]))
                {
                    notification.AddMessage(string.Format("SaleCenters[{0}].Name",
                                                          i),
                                            Localize.Text(Res.Msg.MSG_SALE_CENTER_NAME_SHOULD_BE_UNIQUE));
                }
            }
        }

        /// <summary>
        /// Unlike price list names, sale center names are compared case-sensitively here, so "Bar"
        /// and "bar" do not count as duplicates.
        /// </summary>
        private static bool IsDuplicated(IEnumerable<SaleCenterInfo> saleCenters,
                                        SaleCenterInfo saleCenter)
        {
            // Empty names are never duplicates, so several blank rows are allowed.
            if (saleCenter.Name.Length == 0)
            {
                return false;
            }

            int count = 0;
            foreach (SaleCenterInfo other in saleCenters)
            {
                if (other.Name
                    == saleCenter.Name)
                {
                    count++;
                }
            }

            // The center matches itself once, so a count above one means another row shares its
            // name.
            return count > 1;
        }

        /// <summary>
        /// Rows fall into three states. A row with an empty name and no location count passes
        /// untouched. An empty name with any count, even zero, flags the name. A named row with a
        /// null, zero or negative count flags NumberOfLocations. For example, ("Terrace", 0) fails
        /// on locations and ("", 3) fails on name.
        /// </summary>
        private static void EnsureThatSaleCenterIsValid(int saleCenterIndex,
                                                        SaleCenterInfo saleCenter,
                                                        Notification notification)
        {
            if (saleCenter.Name.Length == 0
                && saleCenter.NumberOfLocations.HasValue)
            {
                notification.AddMessage(string.Format("SaleCenters[{0}].Name",
                                                      saleCenterIndex),
                                        Localize.Text(Res.Msg.MSG_SALE_CENTER_NAME_SHOULD_NOT_BE_EMPTY));
            }

            if (saleCenter.Name.Length > 0
                && !(saleCenter.NumberOfLocations.HasValue
                     && saleCenter.NumberOfLocations > 0))
            {
                notification.AddMessage(string.Format("SaleCenters[{0}].NumberOfLocations",
                                                      saleCenterIndex),
                                        Localize.Text(Res.Msg.MSG_LOCATIONS_MUST_BE_GREATER_THAN_ZERO));
            }
        }

        /// <summary>
        /// Scans until the first non-empty name is found; an empty SaleCenters array or all-blank
        /// names add a message anchored to the first row's name field.
        /// </summary>
        private static void EnsureThatExistsAtLeastOneSaleCenter(WizardState state, Notification notification)
        {
            bool exits = false;
            foreach (SaleCenterInfo info in state.SaleCenters)
            {
                exits = info.Name.Length > 0;
                if (exits)
                {
                    break;
                }
            }

            if (!exits)
            {
                notification.AddMessage("SaleCenters[0].Name",
                                        Localize.Text(Res.Msg.MSG_MUST_EXISTS_AT_LEAST_ONE_SALE_CENTER));
            }
        }
    }
}
