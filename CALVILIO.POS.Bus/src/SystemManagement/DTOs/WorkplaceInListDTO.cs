/*
 * Summarises a workplace for list views: name, manager, phone, a communications flag and a global
 * id.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

[TypeScriptMessage]
public class WorkplaceInListDTO : IWithIdentity
{
    public WorkplaceInListDTO()
    {
        // Strings start empty and communications start turned off.
        Id = 0;
        Name = "";
        Manager = "";
        Telephone = "";
        EnableCommunications = false;
        GlobalId = "";
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Manager { get; set; }
    public string Telephone { get; set; }
    public bool EnableCommunications { get; set; }
    public string GlobalId { get; set; }
}
