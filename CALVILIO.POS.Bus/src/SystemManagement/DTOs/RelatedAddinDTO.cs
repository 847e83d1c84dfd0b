/*
 * Plain holder of an id with an addin name and an addin role name, with no behaviour.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RelatedAddinDTO
    {
        public int     Id            { get; set; }
        public string  AddinName     { get; set; }
        public string  AddinRoleName { get; set; }
    }
}
