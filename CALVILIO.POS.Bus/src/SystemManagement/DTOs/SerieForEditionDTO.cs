/*
 * Carries one document series for editing: its name, document type, the next number to set and
 * whether it is in use, plus the list of document types offered.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SerieForEditionDTO : IWithIdentity
{
    public SerieForEditionDTO()
    {
        Id = 0;
        Name = "";
        // The literal 0 converts implicitly to the DocumentType enum, giving its zero member.
        Type = 0;
        NewNextNumber = 0;
        IsInUse = false;
        ExistingTypes = Array.Empty<DocumentType>();
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int NewNextNumber { get; set; }
    public bool IsInUse { get; set; }
    public DocumentType Type { get; set; }
    public DocumentType[] ExistingTypes { get; set; }
}
