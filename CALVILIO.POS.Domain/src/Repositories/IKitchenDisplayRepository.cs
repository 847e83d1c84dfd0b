using CALVILIO.POS.Domain.Kitchen.Displays;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Kitchen displays.
    /// </summary>
    public interface IKitchenDisplayRepository : IRepository<KitchenDisplay>
    {
    }
}
