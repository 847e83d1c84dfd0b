/*
 * Plain holder of an id with a menu name and a menu group name, with no behaviour.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RelatedMenuDTO
    {
        public int     Id             { get; set; }
        public string  MenuName       { get; set; }
        public string  MenuGroupName  { get; set; }
    }
}
