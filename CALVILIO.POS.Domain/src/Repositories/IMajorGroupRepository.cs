using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Major groups of families.
    /// </summary>
    public interface IMajorGroupRepository : IRepository<MajorGroup>
    {
    }
}
