using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Label print templates.
    /// </summary>
    public interface ILabelRepository : IRepository<Label>
    {
    }
}
