/*
 * Declares lookup by workplace and insertion of WorkplaceUpdate records; there is no update or
 * delete.
 */
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories;

public interface IWorkplaceUpdateRepository
{
    WorkplaceUpdate FindByWorkplace(Workplace workplace);

    void Add(WorkplaceUpdate workplaceUpdate);
}
