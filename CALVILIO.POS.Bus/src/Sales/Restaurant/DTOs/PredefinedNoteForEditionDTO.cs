/*
 * Holds one predefined note as edited: id, translatable text, priority, style, two show flags and
 * its product-group scope. A fresh instance has id 0, priority 0, empty group arrays,
 * ValidForAllGroups true and both show flags false.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class PredefinedNoteForEditionDTO : IWithIdentity, IStylableForEditionDTO
{
    public PredefinedNoteForEditionDTO()
    {
        Id = 0;
        Text = new TranslatableStringDTO();
        ExistingProductGroups = new ProductGroupDTO[] { };
        ValidProductGroups = new ProductGroupDTO[] { };
        ValidForAllGroups = true;
        Priority = 0;
        ShowInPos = false;
        ShowInDigitalMenu = false;
    }

    public int Id { get; set; }
    public TranslatableStringDTO Text { get; set; }
    public ProductGroupDTO[] ExistingProductGroups { get; set; }
    public ProductGroupDTO[] ValidProductGroups { get; set; }
    public bool ValidForAllGroups { get; set; }
    public int Priority { get; set; }
    /// <summary>
    /// The constructor leaves Style unset, so unlike the other reference properties it starts as
    /// null.
    /// </summary>
    public StyleForEditionDTO Style { get; set; }

    public bool ShowInPos { get; set; }

    public bool ShowInDigitalMenu { get; set; }
}
