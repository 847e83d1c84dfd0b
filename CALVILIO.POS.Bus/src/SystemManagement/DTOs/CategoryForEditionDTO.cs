/*
 * Gathers what is needed to edit a category: its own values (name, style, products, visibility
 * flags, tags, parent, extra info, data sheet and schedules) next to Existing arrays that list the
 * available tags, parent categories, POS groups and sale centers. The constructor fills every
 * reference with an empty array or a fresh object, so any property can be read without a null
 * check. It uses Array.Empty, so the empty arrays are shared instances.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CategoryForEditionDTO : IStylableForEditionDTO, IWithIdentity, IAssignableDTOToPosGroups
    {
        public CategoryForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            Style = new StyleForEditionDTO();
            Products = Array.Empty<ProductInGroupDTO>();
            ShowInPos = false;
            ShowInMenuConfiguration = false;
            // A new category starts with ValidForAllPosGroups set and no specific groups listed;
            // sale centers get the same default further down.
            ValidForAllPosGroups = true;
            ExistingPosGroups = Array.Empty<PosGroupInListDTO>();
            ValidPosGroups = Array.Empty<PosGroupInListDTO>();
            ExistingTags = Array.Empty<string>();
            Tags = Array.Empty<string>();
            // ParentCategory is a fresh CategoryInListDTO rather than null, so a category with no
            // parent still carries an object whose Id is 0.
            ParentCategory = new CategoryInListDTO();
            ExistingParentCategories = Array.Empty<CategoryInListDTO>();
            ExtraInfo = new DigitalMenuItemExtraInfoForEditionDTO();
            ValidForAllSaleCenters = true;
            ValidSaleCenters = Array.Empty<SaleCenterInListDTO>();
            ExistingSaleCenters = Array.Empty<SaleCenterInListDTO>();
            CategoryDataSheet = new CategoryDataSheetForEditionDTO();
            Schedules = Array.Empty<CategoryScheduleDTO>();
        }

        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        public StyleForEditionDTO Style { get; set; }
        public ProductInGroupDTO[] Products { get; set; }
        public bool ShowInPos { get; set; }
        public bool ShowInMenuConfiguration { get; set; }
        public bool ValidForAllPosGroups { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        public PosGroupInListDTO[] ExistingPosGroups { get; set; }
        public string[] Tags { get; set; }
        public string[] ExistingTags { get; set; }
        public CategoryInListDTO ParentCategory { get; set; }
        public CategoryInListDTO[] ExistingParentCategories { get; set; }
        public DigitalMenuItemExtraInfoForEditionDTO ExtraInfo { get; set; }
        public CategoryDataSheetForEditionDTO CategoryDataSheet { get; set; }
        public bool ValidForAllSaleCenters { get; set; }
        public SaleCenterInListDTO[] ValidSaleCenters { get; set; }
        public SaleCenterInListDTO[] ExistingSaleCenters { get; set; }
        public CategoryScheduleDTO[] Schedules { get; set; }
    }
}
