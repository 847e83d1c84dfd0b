/*
 * Checks that the company fiscal name and CIF are filled in, treating null like an empty string.
 * Each empty field adds one localized message, keyed by its WizardState property name, so both
 * fields can be reported in a single call.
 */
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class WizardStateCompanyValidator : IWizardStateCompanyValidator
    {
        #region IValidator<WizardState> Members

        public Notification Validate(WizardState entity)
        {
            var notification = new Notification();

            if (string.IsNullOrEmpty(entity.CompanyFiscalName))
            {
                notification.AddMessage("CompanyFiscalName", Localize.Text(Res.Msg.MSG_FISCAL_NAME_CANNOT_BE_EMPTY));
            }

            if (string.IsNullOrEmpty(entity.CompanyCif))
            {
                notification.AddMessage("CompanyCif", Localize.Text(Res.Msg.MSG_CIF_CANNOT_BE_EMPTY));
            }

            return notification;
        }

        #endregion
    }
}
