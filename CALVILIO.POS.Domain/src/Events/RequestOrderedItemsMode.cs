/*
 * Chooses whether a request for ordered items covers the selected courses or all courses.
 */
namespace CALVILIO.POS.Domain.Events
{
    public enum RequestOrderedItemsMode
    {
        SelectedCourses=0,
        AllCourses=1
    }

}
