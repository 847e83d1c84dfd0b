/*
 * Sort direction; Descending makes PropertyComparer reverse each comparison.
 */
namespace CALVILIO.Windows.Forms
{
    public enum SortOrder { Ascending, Descending }
}
