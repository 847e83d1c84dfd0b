/*
 * Groups clipart choices for maps into floors, furniture and tables, each starting as an empty
 * array.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class MapClipartsDTO
{
    public ClipartDTO[] Floors { get; set; }
    public ClipartDTO[] Furnitures { get; set; }
    public ClipartDTO[] Tables { get; set; }

    public MapClipartsDTO()
    {
        Floors = [];
        Furnitures = [];
        Tables = [];
    }
}
