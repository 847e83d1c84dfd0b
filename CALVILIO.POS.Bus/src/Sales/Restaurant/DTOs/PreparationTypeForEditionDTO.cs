/*
 * Holds an editable preparation type as an id plus a translatable name; a fresh one has id 0 and a
 * new TranslatableStringDTO.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class PreparationTypeForEditionDTO : IWithIdentity
{
    public PreparationTypeForEditionDTO()
    {
        Id = 0;
        Name = new TranslatableStringDTO();
    }

    public int Id { get; set; }
    public TranslatableStringDTO Name { get; set; }
}
