/*
 * Flags every user name that appears more than once in state.Users, adding a localized message
 * keyed Users[i] for each occurrence.
 */
using System.Collections.Generic;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class WizardStateUsersValidator : IWizardStateUsersValidator
    {
        #region IValidator<WizardState> Members

        public Notification Validate(WizardState state)
        {
            var notification = new Notification();

            for (int i = 0;
                 i < state.Users.Length;
                 i++)
            {
                if (IsDuplicated(state.Users,
                                 state.Users[i]))
                {
                    notification.AddMessage(string.Format("Users[{0}]",
                                                          i),
                                            Localize.Text(Res.Msg.MSG_USER_NAME_SHOULD_BE_UNIQUE));
                }
            }

            return notification;
        }

        #endregion

        private static bool IsDuplicated(IEnumerable<string> users, string user)
        {
            // Blank names are skipped, so empty user entries never count as duplicates.
            if (user.Length == 0)
            {
                return false;
            }

            int count = 0;
            foreach (string other in users)
            {
                // The comparison is exact and case-sensitive: "admin" and "Admin" are distinct,
                // while ["admin", "admin"] flags both indices.
                if (other
                    == user)
                {
                    count++;
                }
            }

            // Each user matches itself once, so more than one match is needed to count as a
            // duplicate.
            return count > 1;
        }
    }
}
