/*
 * Keeps at most one textual info record (name and text) per digital menu item by replacing
 * whatever is stored.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class DigitalMenuItemTextualInfoService : IDigitalMenuItemTextualInfoService
    {
        private readonly IDigitalMenuItemTextualInfoRepository infoRepository;

        public DigitalMenuItemTextualInfoService(IDigitalMenuItemTextualInfoRepository infoRepository)
        {
            this.infoRepository = infoRepository;
        }

        public void Synchronize<T>(T entity, string name, string text) where T : IDigitalMenuItem
        {
            // The existing record is always deleted first. A call with both name and text null or
            // empty therefore clears the item's info, and a new record is saved only when at least
            // one of the two has content.
            infoRepository.DeleteBy(entity);
            if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(text))
            {
                return;
            }

            var info = new DigitalMenuItemTextualInfo(entity, name, text);
            infoRepository.Save(info);
        }
    }
}
