/*
 * Passes an IDigitalMenuItem, with a name and a text, to a single generic Synchronize method.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Services
{
    public interface IDigitalMenuItemTextualInfoService
    {
        void Synchronize<T>(T entity, string name, string text) where T : IDigitalMenuItem;
    }
}
