/*
 * Builds the full editing form for a user: the user's own fields plus the lookup lists the form
 * offers, namely language names, all profiles and all POS groups. Every call reads the POS group
 * and profile repositories and the language provider afresh. Language codes are turned into
 * display names through the converter, so the form holds names rather than codes. Nested values
 * such as style, profile, address and company info are mapped or copied into their own DTOs.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
	public class UserToUserForEditionDTOMapper : IMapper<User, UserForEditionDTO>
	{
		private readonly IStyleMapper styleMapper;
		private readonly Common.Localization.ILanguageNameConverter converter;
		private readonly Common.Localization.ILanguageProvider languageProvider;
		private readonly IUserProfileRepository profileRepository;
		private readonly IMapper<Domain.Security.UserProfile, UserProfileInListDTO> profileMapper;
		private readonly IPosGroupRepository posGroupRepository;
		private readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
		private readonly IMapper<Address, AddressDTO> addressMapper;

		public UserToUserForEditionDTOMapper(IStyleMapper styleMapper,
			Common.Localization.ILanguageNameConverter converter,
			Common.Localization.ILanguageProvider languageProvider,
			IUserProfileRepository profileRepository,
			IMapper<Domain.Security.UserProfile, UserProfileInListDTO> profileMapper,
			IPosGroupRepository posGroupRepository,
			IMapper<PosGroup, PosGroupInListDTO> posGroupMapper,
			IMapper<Address, AddressDTO> addressMapper)
		{
			this.styleMapper = styleMapper;
			this.profileMapper = profileMapper;
			this.posGroupRepository = posGroupRepository;
			this.posGroupMapper = posGroupMapper;
			this.addressMapper = addressMapper;
			this.profileRepository = profileRepository;
			this.languageProvider = languageProvider;
			this.converter = converter;
		}

		public UserForEditionDTO Map(User source)
		{
			// Display names of every language code the provider reports, offered as choices in the
			// form.
			var availableLanguages = languageProvider.GetAvailableLanguageCodes().Select(x => converter.GetName(x)).ToArray();

			var existingPosGroups = posGroupRepository.FindAll().Select(posGroupMapper.Map).ToArray();

			// A single existing POS group is treated as valid for all. For example, with one group
			// and ValidForAllPosGroups false, this still gives true.
			bool validForAllPosGroups = source.ValidForAllPosGroups || existingPosGroups.Length == 1;

			// When the user is valid for all groups, the specific list is sent empty rather than
			// listing every group, and the user's stored ValidPosGroups are ignored.
			var validPosGroups = validForAllPosGroups ? new PosGroupInListDTO[0] : source.ValidPosGroups.Select(posGroupMapper.Map).ToArray();

			var fingerPrints = source.Fingerprints.Select(x => new FingerprintDTO { Name = x.Name, Data = x.Data }).ToArray();

			// Language stays null when no code is stored. The style is mapped with a translation
			// key built from the user id. AutoClockOutMaxWorkedHours is carried as a time of day
			// on a fixed base day. No limit gives midnight with EnableAutoClockOutMaxHours false,
			// while a limit of 8h30 gives 08:30 on that day with the flag true.
			var dto = new UserForEditionDTO
			{
				Id = source.Id,
				Name = source.Name,
				Password = source.Password,
				SmartphonePassword = source.SmartphonePassword,
				WebAdminPassword = source.WebAdminPassword,
				Language = string.IsNullOrEmpty(source.LanguageCode) ? null : converter.GetName(source.LanguageCode),
				ShowInPos = source.ShowInPos,
				ShowInClockings = source.ShowInClockings,
				Style = styleMapper.Map(DBTranslationKeys.UserStyleText(source.Id), source.Style),
				Profile = profileMapper.Map(source.Profile),
				ExistingProfiles = profileRepository.FindAll().Select(x => profileMapper.Map(x)).ToArray(),
				CardNumber = source.CardNumber,
				AvailableLanguages = availableLanguages,
				ExistingPosGroups = existingPosGroups,
				ValidPosGroups = validPosGroups,
				ValidForAllPosGroups = validForAllPosGroups,
				SocialSecurityNumber = source.SocialSecurityNumber,
				Nif = source.Nif,
				Telephone = source.Telephone,
				Email = source.Email,
				Fingerprints = fingerPrints,
				Address = addressMapper.Map(source.Address),
				Priority = source.Priority,
				FullName = source.FullName,
				CompanyInfo = new Bus.SystemManagement.DTOs.UserCompanyInfoDTO
				{
					CCC = source.CompanyInfo.CCC,
					Cif = source.CompanyInfo.Cif,
					Name = source.CompanyInfo.Name,
					UseInClockingReports = source.CompanyInfo.UseInClockingReports
				},
				EnableAutoClockOutMaxHours = source.AutoClockOutMaxWorkedHours.HasValue,
				AutoClockOutMaxWorkedHours = !source.AutoClockOutMaxWorkedHours.HasValue ? new DateTime(1900, 1, 1, 0, 0, 0) : new DateTime(1900, 1, 1).Add((TimeSpan)source.AutoClockOutMaxWorkedHours),
				IsDeliveryPerson = source.IsDeliveryPerson,
				UseDeliveryPlatform = source.UseDeliveryPlatform,
				AssignOrderUrl = source.AssignOrderUrl,
				UnassignOrderUrl = source.UnassignOrderUrl,
				CardNumber2 = source.CardNumber2
			};

			return dto;
		}
	}
}
