/*
 * Three workplace update states without localization keys; Ok is zero and is the default.
 */
namespace CALVILIO.POS.Common.Hub
{
    public enum WorkplaceUpdateStatus
    {
        Ok = 0,
        Pending = 1,
        Updating = 2
    }
}
