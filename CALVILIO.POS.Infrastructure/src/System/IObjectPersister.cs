/*
 * Saves and loads an object of type T to and from its file name.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface IObjectPersister<T>
    {
        string FileName { get; }

        T Load();

        void Save(T settings);
    }
}
