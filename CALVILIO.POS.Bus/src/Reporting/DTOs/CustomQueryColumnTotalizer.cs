/*
 * Ways a custom query column may be totalled, or None.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public enum CustomQueryColumnTotalizer
    {
        None,
        Sum,
        Count,
        Avg
    }
}
