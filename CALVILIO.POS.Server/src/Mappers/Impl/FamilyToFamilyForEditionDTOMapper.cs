/*
 * Builds the data an edit screen needs for one catalogue family: the family's own fields plus
 * lists of existing major groups, possible parent families and POS groups. Map first loads the
 * family's products by name and maps every POS group, since that count decides how POS-group
 * validity is shown. Name and style text are read through translation keys built from the family
 * Id. All nested objects go through the injected mappers, so their output shapes come from those
 * mappers and not from this class.
 */
using System.Linq;
using CALVILIO.POS.Server.Services;
using Microsoft.Extensions.Logging;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class FamilyToFamilyForEditionDTOMapper : IMapper<CALVILIO.POS.Domain.Catalogue.Family, CALVILIO.POS.Bus.SystemManagement.DTOs.FamilyForEditionDTO>
    {
        private readonly CALVILIO.POS.Infrastructure.Localization.ITranslatableStringDAO translatableStringDAO;
        private readonly CALVILIO.POS.Domain.Repositories.IMajorGroupRepository majorGroupRepository;
        private readonly CALVILIO.POS.Domain.Repositories.IFamilyRepository familyRepository;
        private readonly CALVILIO.POS.Domain.Repositories.IPosGroupRepository posGroupRepository;
        private readonly CALVILIO.POS.Server.Services.IProductLoader productLoader;
        private readonly CALVILIO.POS.Server.Mappers.IMapper<CALVILIO.POS.Domain.Catalogue.MajorGroup, CALVILIO.POS.Bus.SystemManagement.DTOs.MajorGroupInListDTO> majorGroupMapper;
        private readonly CALVILIO.POS.Server.Services.IStyleMapper styleMapper;
        private readonly CALVILIO.POS.Server.Mappers.IMapper<CALVILIO.POS.Domain.Catalogue.Family, CALVILIO.POS.Bus.SystemManagement.DTOs.FamilyInListDTO> familyMapper;
        private readonly CALVILIO.POS.Server.Mappers.IMapper<CALVILIO.POS.Domain.Restaurant.PosGroup, CALVILIO.POS.Bus.SystemManagement.DTOs.PosGroupInListDTO>
            posGroupMapper;

        public FamilyToFamilyForEditionDTOMapper(CALVILIO.POS.Server.Services.IStyleMapper styleMapper, IMapper<CALVILIO.POS.Domain.Catalogue.MajorGroup, CALVILIO.POS.Bus.SystemManagement.DTOs.MajorGroupInListDTO> majorGroupMapper, CALVILIO.POS.Domain.Repositories.IMajorGroupRepository majorGroupRepository, CALVILIO.POS.Server.Services.IProductLoader productLoader, CALVILIO.POS.Domain.Repositories.IFamilyRepository familyRepository, IMapper<CALVILIO.POS.Domain.Catalogue.Family, CALVILIO.POS.Bus.SystemManagement.DTOs.FamilyInListDTO> familyMapper, IMapper<CALVILIO.POS.Domain.Restaurant.PosGroup, global::CALVILIO.POS.Bus.SystemManagement.DTOs.PosGroupInListDTO> posGroupMapper, CALVILIO.POS.Domain.Repositories.IPosGroupRepository posGroupRepository, CALVILIO.POS.Infrastructure.Localization.ITranslatableStringDAO translatableStringDAO)
        {
            this.majorGroupRepository = majorGroupRepository;
            this.familyMapper = familyMapper;
            this.posGroupMapper = posGroupMapper;
            this.posGroupRepository = posGroupRepository;
            this.translatableStringDAO = translatableStringDAO;
            this.familyRepository = familyRepository;
            this.productLoader = productLoader;
            this.majorGroupMapper = majorGroupMapper;
            this.styleMapper = styleMapper;
        }

        public CALVILIO.POS.Bus.SystemManagement.DTOs.FamilyForEditionDTO Map(Domain.Catalogue.Family source)
        {
            // Products are looked up by the family's Name, not its Id, so they follow whatever
            // name the family currently has.
            var familyProducts = this.productLoader.FindInGroupByFamilyName(source.Name).ToArray();

            // Every existing POS group is mapped once here; the array feeds both the single-group
            // rule below and ExistingPosGroups, so the repository is read only once.
            var existingGroups = this.posGroupRepository.FindAll().Select(x => this.posGroupMapper.Map(x)).ToArray();
            // If only one POS group exists, the family counts as valid for all of them even when
            // its own flag is false. For example, with one group and ValidForAllPosGroups false,
            // the result is still true.
            var isValidAllPosGroups = source.ValidForAllPosGroups || (existingGroups.Length == 1);
            // When the family is valid for all groups, the explicit list is sent empty rather than
            // filled, so the DTO never carries both "all" and a selection.
            var validPosGroups = isValidAllPosGroups ? new global::CALVILIO.POS.Bus.SystemManagement.DTOs.PosGroupInListDTO[] { } : source.ValidPosGroups.Select(this.posGroupMapper.Map).ToArray();

            // The translated name is loaded under a key made from the family Id, with source.Name
            // also passed in; the style is mapped with its own Id-based key.
            var dto = new CALVILIO.POS.Bus.SystemManagement.DTOs.FamilyForEditionDTO()
            {
                Id = source.Id,
                Name = this.translatableStringDAO.Load(Common.Localization.DBTranslationKeys.FamilyName(source.Id), source.Name),
                Style = this.styleMapper.Map(Common.Localization.DBTranslationKeys.FamilyStyleText(source.Id), source.Style),
                FamilyProducts = familyProducts.ToArray(),
                ShowInPos = source.ShowInPos,
                ShowInMenuConfiguration = source.ShowInMenuConfiguration,
                MajorGroup = this.majorGroupMapper.Map(source.MajorGroup),
                ExistingMajorGroups = this.majorGroupRepository.FindAll().Select(x => this.majorGroupMapper.Map(x)).ToArray(),
                ExistingParentFamilies = this.familyRepository.FindParents()
                                               .Where(x => !(x.Id == source.Id))
                                               .Select(x => this.familyMapper.Map(x))
                                               .ToArray(),
                ParentFamily = this.familyMapper.Map(source.ParentFamily),
                ExistingPosGroups = existingGroups,
                ValidForAllPosGroups = isValidAllPosGroups,
                ValidPosGroups = validPosGroups,
                InvoicePrintOrder = source.InvoicePrintOrder,
            };
            return dto;
        }
    }
}
