/*
 * Holds a map's list summary: id, name and the Prioritiy value, all starting at zero or empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using CALVILIO.Common;

public class MapInListDTO : IWithIdentity
{
    public MapInListDTO()
    {
        Id = 0;
        Name = "";
        Prioritiy = 0;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int Prioritiy { get; set; }
}
