/*
 * Applies a user edition DTO onto a User entity. An Id of 0 creates a new user; any other Id loads
 * the stored user and overwrites its fields. Credentials, card numbers and delivery URLs are
 * trimmed, and the language name is converted to a code. The profile and POS groups are resolved
 * through their repositories, while the address and fingerprints are rebuilt from the DTO. Company
 * info and delivery URLs are stored only when their enabling flags are set, otherwise as empty
 * strings.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class UserForEditionDTOToUserMapper : IMapper<UserForEditionDTO, User> {
        private readonly IUserRepository repository;
        private readonly IStyleService styleService;
        private readonly ILanguageNameConverter converter;
        private readonly IUserProfileRepository profileRepository;
        private readonly IMapper<AddressDTO, Address> addressMapper;
        private readonly IPosGroupRepository posGroupRepository;

        public UserForEditionDTOToUserMapper(IUserRepository repository, IStyleService styleService, ILanguageNameConverter converter, IUserProfileRepository profileRepository, IMapper<AddressDTO, Address> addressMapper, IPosGroupRepository posGroupRepository) {
            this.repository = repository;
            this.styleService = styleService;
            this.converter = converter;
            this.profileRepository = profileRepository;
            this.addressMapper = addressMapper;
            this.posGroupRepository = posGroupRepository;
        }

        public User Map(UserForEditionDTO source)
        {
            // Any nonzero Id is treated as an existing user, and every field assigned below
            // replaces the stored value.
            var user = source.Id == 0 ? new User() : repository.FindById(source.Id);

            user.Name = source.Name.Trim();
            user.Password = source.Password.Trim();
            user.SmartphonePassword = source.SmartphonePassword.Trim();
            user.WebAdminPassword = source.WebAdminPassword.Trim();
            user.CardNumber = source.CardNumber.Trim();

            user.LanguageCode = converter.GetCode(source.Language);
            // Only the default value of the style text is kept, not any other text the DTO style
            // carries.
            user.Style.Text = source.Style.Text.DefaultValue;
            user.Profile = profileRepository.FindById(source.Profile.Id) ;
            user.ShowInPos = source.ShowInPos;
            user.ShowInClockings = source.ShowInClockings;

            user.SocialSecurityNumber = source.SocialSecurityNumber;
            user.Nif = source.Nif;
            user.Telephone = source.Telephone;
            user.Email = source.Email;
            user.Address = addressMapper.Map(source.Address);
            user.SetFingerprints(source.Fingerprints.Select(x => new Fingerprint(x.Name, x.Data)));
            user.Priority = source.Priority;
            // Group ids the repository cannot resolve are dropped. The user's groups are then
            // cleared before the found ones are added, so the DTO's list replaces the previous
            // set.
            var validPosGroups = source.ValidPosGroups.Select(x => posGroupRepository.FindById(x.Id)).Where(x => x != null).ToArray();
            user.ValidForAllPosGroups = source.ValidForAllPosGroups;
            user.ClearPosGroups();
            user.AddPosGroups(validPosGroups);

            user.FullName = source.FullName;
            // When UseInClockingReports is false, CCC, Cif and Name are stored as empty strings
            // whatever the DTO holds.
            user.CompanyInfo = new UserCompanyInfo() {
                UseInClockingReports = source.CompanyInfo.UseInClockingReports,
                CCC = source.CompanyInfo.UseInClockingReports ? source.CompanyInfo.CCC : "",
                Cif = source.CompanyInfo.UseInClockingReports ? source.CompanyInfo.Cif : "",
                Name = source.CompanyInfo.UseInClockingReports ? source.CompanyInfo.Name : "",
            };
            // Only the time-of-day part of the DTO value is kept, so a value at 08:30 on any date
            // gives a limit of 8 h 30 min. The limit is null when the option is disabled.
            user.AutoClockOutMaxWorkedHours = source.EnableAutoClockOutMaxHours ? source.AutoClockOutMaxWorkedHours.TimeOfDay : null;
            user.IsDeliveryPerson = source.IsDeliveryPerson;
            // Platform use needs both flags. The URL lines below test only the DTO's
            // UseDeliveryPlatform, so they keep trimmed URLs even when IsDeliveryPerson is false.
            user.UseDeliveryPlatform = source.IsDeliveryPerson && source.UseDeliveryPlatform;
            user.AssignOrderUrl = source.UseDeliveryPlatform ? source.AssignOrderUrl.Trim() : string.Empty;
            user.UnassignOrderUrl = source.UseDeliveryPlatform ? source.UnassignOrderUrl.Trim() : string.Empty;
            user.CardNumber2 = source.CardNumber2.Trim();
            return user;
        }
    }
}
