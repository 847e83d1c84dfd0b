/*
 * Holds a label's list summary: id, name and format, with EPL as the default format.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using CALVILIO.Common;
using CALVILIO.POS.Common.Printing;

public class LabelInListDTO : IWithIdentity
{
    public LabelInListDTO()
    {
        Id = 0;
        Name = "";
        Format = LabelFormat.Epl;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public LabelFormat Format { get; set; }
}
