/*
 * Checks the Excel export path only when CreateExcelFile is set. It stops at the first problem, so
 * at most one message, keyed to ExcelFileFullName, is returned.
 */
using System.IO;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class WizardStateExcelFileValidator : IWizardStateExcelFileValidator
    {
        #region IValidator<WizardState> Members

        public Notification Validate(WizardState entity)
        {
            var notification = new Notification();

            if (!entity.CreateExcelFile)
            {
                return notification;
            }

            string file = entity.ExcelFileFullName;

            if (file.Length == 0)
            {
                notification.AddMessage("ExcelFileFullName",
                                        Localize.Text(Res.Msg.MSG_EXCEL_FILE_NAME_CANNOT_BE_EMPTY));
                return notification;
            }

            // The folder part of the path must already exist; the file itself need not.
            if (!Directory.Exists(Path.GetDirectoryName(file)))
            {
                notification.AddMessage("ExcelFileFullName",
                                        Localize.Text(Res.Msg.MSG_PATH_MUST_BE_SELECTED));
                return notification;
            }

            // The extension is lowercased before the comparison, so "Sales.XLS" passes while
            // "sales.xlsx" fails.
            if (Path.GetExtension(file).ToLower()
                != ".xls")
            {
                notification.AddMessage("ExcelFileFullName",
                                        Localize.Text(Res.Msg.MSG_FILE_EXTENSION_MUST_BE_XLS));
                return notification;
            }

            return notification;
        }

        #endregion
    }
}
