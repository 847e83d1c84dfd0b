/*
 * Builds the DTO for editing a named discount. It copies the discount's own settings and loads the
 * translated name and style text by keys derived from the discount's Id. It also adds the lookup
 * data the editor needs: every value of the type and mode enums, and every POS group in the
 * repository, each mapped through the injected group mapper. Stored rates are fractions and are
 * shown as percentages.
 */
using System;
using System.Linq;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class NamedDiscountToNamedDiscountForEditionDTOMapper : 
        IMapper<NamedDiscount, NamedDiscountForEditionDTO>
    {
        private readonly IPosGroupRepository posGroupRepository;
        private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
        /// <summary>
        /// Maps the stored style together with its translation key into the DTO style.
        /// </summary>
        private readonly IStyleMapper styleMapper;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public NamedDiscountToNamedDiscountForEditionDTOMapper(IStyleMapper styleMapper,
            IPosGroupRepository posGroupRepository,
            IMapper<PosGroup, PosGroupInListDTO> posGroupMapper,
            ITranslatableStringDAO translatableStringDAO)
        {
            this.styleMapper = styleMapper;
            this.posGroupRepository = posGroupRepository;
            this.posGroupMapper = posGroupMapper;
            this.translatableStringDAO = translatableStringDAO;
        }

        public NamedDiscountForEditionDTO Map(NamedDiscount source)
        {
            // Rate-mode discounts store a fraction, so PercentageOrCash is scaled by 100 for
            // display (for example, 0.15 becomes 15), while cash amounts pass through unchanged.
            // The name and style text are loaded by keys built from the Id, with the stored values
            // passed alongside. ExistingPosGroups runs a repository FindAll on every Map call.
            NamedDiscountForEditionDTO result = new NamedDiscountForEditionDTO
            {
                ExistingTypes = Enum.GetValues(typeof(NamedDiscountType)).Cast<NamedDiscountType>().ToArray(),
                ExistingModes = Enum.GetValues(typeof(DiscountMode)).Cast<DiscountMode>().ToArray(),
                Id = source.Id,
                Name = translatableStringDAO.Load(DBTranslationKeys.NamedDiscountName(source.Id), source.Name),
                PercentageOrCash = (source.Mode == DiscountMode.Rate ? source.RateOrCash * 100 : source.RateOrCash),
                Mode = source.Mode,
                Type = source.Type,
                Code = source.Code,
                Style = styleMapper.Map(DBTranslationKeys.NamedDiscountStyleText(source.Id), source.Style),
                ValidForAllPosGroups = source.ValidForAllPosGroups,
                ValidPosGroups = source.ValidPosGroups.Select(posGroupMapper.Map).ToArray(),
                ExistingPosGroups = posGroupRepository.FindAll().Select(posGroupMapper.Map).ToArray(),
                RequiresAuthorization = source.RequiresAuthorization,
                PrintAuthorizationDocument = source.PrintAuthorizationDocument,
                RequiresAuthorizerAuthentication = source.RequiresAuthorizerAuthentication
            };
            return result;
        }
    }
}
