/*
 * Carries a label being edited: its identity, name and content text, plus arrays of installed
 * printers, media types and label formats for the editor to offer. The constructor leaves every
 * string and array empty, never null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using global::CALVILIO.Common;
using global::CALVILIO.POS.Common.Printing;

public class LabelForEditionDTO : IWithIdentity
{
    public LabelForEditionDTO()
    {
        Id = 0;
        Name = "";
        LabelContent = "";
        ExistingMediaTypes = [];
        InstalledPrinters = [];
        ExistingLabelFormats = [];
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string LabelContent { get; set; }
    public string[] InstalledPrinters { get; set; }
    public LabelMediaType[] ExistingMediaTypes { get; set; }
    public LabelFormat[] ExistingLabelFormats { get; set; }
}
