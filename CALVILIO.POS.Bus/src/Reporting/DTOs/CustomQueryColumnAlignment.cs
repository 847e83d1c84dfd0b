/*
 * Three horizontal alignments a custom query column can use.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public enum CustomQueryColumnAlignment
    {
        Left,
        Center,
        Right
    }
}
