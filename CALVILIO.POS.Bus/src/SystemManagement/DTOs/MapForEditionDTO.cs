/*
 * Carries a map being edited: a name, dimensions and a resize mode, the map body as an XML string,
 * the locations and sale centers it relates to, and the POS groups it applies to with a priority.
 * The constructor starts every list empty and lets the map apply to all POS groups.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using global::CALVILIO.Common;
using global::CALVILIO.POS.Bus.Common;

public class MapForEditionDTO: IWithIdentity, IAssignableDTOToPosGroups
{
    public MapForEditionDTO()
    {
        Id = 0;
        Name = "";
        Width = 0;
        Height = 0;
        ResizeMode = "";
        XmlSerialization = "";
        ExistingLocations = [];
        SaleCenters = [];
        // True together with an empty ValidPosGroups means the map is not limited to any group
        // until the flag is cleared.
        ValidForAllPosGroups = true;
        ExistingPosGroups = [];
        ValidPosGroups = [];
        Priority = 0;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// The map layout is kept as an opaque string here, and this class neither parses nor checks
    /// it.
    /// </summary>
    public string XmlSerialization { get; set; }
    public TableSaleLocationDTO[] ExistingLocations { get; set; }
    public SaleCenterInListDTO[] SaleCenters { get; set; }
    public PosGroupInListDTO[] ExistingPosGroups { get; set; }
    public PosGroupInListDTO[] ValidPosGroups { get; set; }
    public bool ValidForAllPosGroups { get; set; }
    public int Height { get; set; }
    public int Width { get; set; }
    public string ResizeMode { get; set; }
    public int Priority { get; set; }
}
