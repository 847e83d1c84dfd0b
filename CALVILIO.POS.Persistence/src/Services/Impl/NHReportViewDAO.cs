/*
 * Stores and reads saved views of a report in the ReportView table through raw SQL on the current
 * unit-of-work session. Add inserts a row with its default flag at 0 and, when asked, hands off to
 * MarkAsDefault, which first runs ClearDefault over every view of that report and then flags the
 * named one, so after MarkAsDefault at most one view of the report is flagged. FindByReport maps
 * rows onto ReportViewDTO by column alias.
 */
using CALVILIO.Stack.Persistence;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Server.Services;
using NHibernate;
using CALVILIO.POS.Bus.Reporting.DTOs;
using NHibernate.Type;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHReportViewDAO : IReportViewDAO
    {
        public void Add(string reportId, string name, string jsonConfiguration, bool isDefault)
        {
            CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(reportId), "Falta reportId");
            CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(name), "Falta name");
            CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(jsonConfiguration), "Falta jsonConfiguration");

            // With no column list, the four values must follow the table's column order; the
            // default flag always starts at 0 and is set only through MarkAsDefault.
            string sql = @"INSERT INTO ReportView VALUES (:reportId, :name, :jsonConfiguration, 0)";

            // jsonConfiguration is bound as a large text (StringClob) type rather than a plain
            // string parameter.
            UnitOfWork.CurrentSession.CreateSQLQuery(sql)
                .SetParameter<string>("reportId", reportId)
                .SetParameter<string>("name", name)
                .SetParameter("jsonConfiguration", jsonConfiguration, NHibernateUtil.StringClob)
                .ExecuteUpdate();

            if (isDefault) {
                MarkAsDefault(reportId, name);
            }
        }

        /// <summary>
        /// No argument checks here; if no row matches reportId and name, ClearDefault has still
        /// run, so the report is left with no default view.
        /// </summary>
        public void MarkAsDefault(string reportId, string name) {
            ClearDefault(reportId);

            string sql = @"UPDATE ReportView SET IsDefault = 1 WHERE ReportId = :reportId AND Name = :name";
            UnitOfWork.CurrentSession.CreateSQLQuery(sql)
                .SetParameter<string>("reportId", reportId)
                .SetParameter<string>("name", name)
                .ExecuteUpdate();
        }

        /// <summary>
        /// Resets the flag on every view of the report; MarkAsDefault relies on this so that only
        /// its own row ends up flagged.
        /// </summary>
        public void ClearDefault(string reportId) {
            string sql = @"UPDATE ReportView SET IsDefault = 0 WHERE ReportId = :reportId";
            UnitOfWork.CurrentSession.CreateSQLQuery(sql)
                .SetParameter<string>("reportId", reportId)
                .ExecuteUpdate();
        }

        public void Remove(string reportId, string name)
        {
            CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(reportId), "Falta reportId");
            CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(name), "Falta name");

            // Removing the default view leaves the report with none; no other view is flagged in
            // its place.
            string sql = @"DELETE FROM ReportView WHERE ReportId = :reportId AND Name = :name";

            UnitOfWork.CurrentSession.CreateSQLQuery(sql)
                .SetParameter<string>("reportId", reportId)
                .SetParameter<string>("name", name)
                .ExecuteUpdate();
        }

        public ReportViewDTO[] FindByReport(string reportId)
        {
            CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(reportId), "Falta reportId");

            // The selected column names equal the DTO property names that AliasToBean fills; with
            // no ORDER BY the rows come in database order, and no match gives an empty array.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"SELECT ReportId, Name, JsonConfiguration, IsDefault FROM ReportView WHERE ReportId = :reportId")
                .SetParameter("reportId", reportId)
                .SetResultTransformer(Transformers.AliasToBean<ReportViewDTO>())
                .List<ReportViewDTO>()
                .ToArray();
        }
    }
}
