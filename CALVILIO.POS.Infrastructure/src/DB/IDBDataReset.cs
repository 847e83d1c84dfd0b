/*
 * Resets database data, reports progress through a callback and optionally regenerates GUIDs.
 */
namespace CALVILIO.POS.Infrastructure.DB
{
    public interface IDBDataReset
    {
        void Reset(Action<string> report, bool regenerateGuids);
    }
}
