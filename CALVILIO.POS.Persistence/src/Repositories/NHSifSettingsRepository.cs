/*
 * Persists SIF settings and decides whether a record is in use, meaning linked to a non-deleted
 * workplace or referenced by any VerifactuData row. Delete consults CanDelete first and throws a
 * localized DomainException rather than removing a record in use.
 */
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHSifSettingsRepository : ISifSettingsRepository {
	private readonly NHRepository<SifSettings> innerRepository = new NHRepository<SifSettings>();

    public IList<SifSettings> GetAll() {
        return innerRepository.FindAll();
    }

    public SifSettings FindById(int id) {
		return innerRepository.Get(id);
	}

    public void Save(SifSettings sifSettings) {
        innerRepository.Save(sifSettings);
    }

    public void Delete(SifSettings sifSettings) {
	    if (!CanDelete(sifSettings)) {
	        throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_SIF_SETTINGS_WITH_ASSOCIATED_WORKPLACE));
	    }

		innerRepository.Delete(sifSettings);
    }

    /// <summary>
    /// True if either check finds a reference; CanDelete returns the negation of the same two
    /// checks.
    /// </summary>
    public bool IsInUse(int sifSettingsId) {
        return IsInUseByVerifactuData(sifSettingsId) || IsInUseByWorkplace(sifSettingsId);
    }

    /// <summary>
    /// Counts every SifSettings row, whether referenced or not, and reports true from two rows
    /// upward.
    /// </summary>
    public bool HasSeveralSifSettingsInUse() {
        return UnitOfWork.CurrentSession
            .CreateSQLQuery(@"
				SELECT COUNT(*) FROM SifSettings")
            .UniqueResult<int>() > 1;
    }

    public bool CanDelete(SifSettings sifSettings) {
        return !IsInUseByWorkplace(sifSettings.Id) && !IsInUseByVerifactuData(sifSettings.Id);
    }

    /// <summary>
    /// Workplaces with a DeletionDate are ignored, so a record linked only to deleted workplaces
    /// does not count as used here; the EXISTS result is cast to BIT so it maps to the returned
    /// bool.
    /// </summary>
    private bool IsInUseByWorkplace(int sifSettingsId) {
        return UnitOfWork.CurrentSession
            .CreateSQLQuery(@"
				-- No se pueden borrar los SifSettings asociados a un Workplace activo
				SELECT CASE WHEN EXISTS (
				    SELECT s.Id FROM SifSettings s
					INNER JOIN Workplace w ON w.SifSettingsId = s.Id
					WHERE w.DeletionDate IS NULL
						AND s.Id = :sifSettingsId
				)
				THEN CAST(1 AS BIT)
				ELSE CAST(0 AS BIT) END")
            .SetParameter("sifSettingsId", sifSettingsId)
            .UniqueResult<bool>();
    }

    /// <summary>
    /// Any VerifactuData row referencing the id counts, with no deletion-date filter.
    /// </summary>
    public bool IsInUseByVerifactuData(int sifSettingsId) {
        return UnitOfWork.CurrentSession
            .CreateSQLQuery(@"
				-- No se pueden borrar los SifSettings asociados a un Workplace activo
				SELECT CASE WHEN EXISTS (
				    SELECT s.Id FROM SifSettings s
					INNER JOIN VerifactuData v ON v.SifSettingsId = s.Id
					WHERE s.Id = :sifSettingsId
				)
				THEN CAST(1 AS BIT)
				ELSE CAST(0 AS BIT) END")
            .SetParameter("sifSettingsId", sifSettingsId)
            .UniqueResult<bool>();
    }
}
