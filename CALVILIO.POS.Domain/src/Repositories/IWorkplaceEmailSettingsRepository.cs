/*
 * Declares lookup by workplace and insertion of WorkplaceEmailSettings records; there is no update
 * or delete.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories;

public interface IWorkplaceEmailSettingsRepository
{
    WorkplaceEmailSettings FindByWorkplace(Workplace workplace);

    void Add(WorkplaceEmailSettings workplaceEmailSettings);
}
