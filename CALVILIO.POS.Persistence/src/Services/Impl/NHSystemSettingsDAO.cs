/*
 * Reads the single system settings row and refuses to return anything when the table holds zero or
 * several rows.
 */
using System.Linq;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHSystemSettingsDAO : ISystemSettingsDAO
    {
        public SystemSettings Get()
        {
            var list = UnitOfWork.CurrentSession.QueryOver<SystemSettings>().List();
            // The localized exception reports the actual row count, so both an empty table and
            // duplicate rows fail here instead of at Single.
            if (list.Count != 1)
                throw new DomainException(
                    Localize.Text(Res.Msg.MSG_INVALID_SETTINGS_NUMBER, list.Count));

            return list.Single();
        }
    }
}
