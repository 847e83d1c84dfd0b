using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Groups of product sizes.
    /// </summary>
    public interface ISizeGroupRepository : IRepository<SizeGroup>
    {
    }
}
