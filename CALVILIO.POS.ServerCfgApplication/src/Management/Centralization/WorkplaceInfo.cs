/*
 * Plain holder pairing an integer Id with a Name.
 */
namespace CALVILIO.POS.ServerCfgApplication.Management.Centralization
{
    public class WorkplaceInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
