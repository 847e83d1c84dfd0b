/*
 * Turns stored digital menu translations into the edition DTO: every language the converter knows
 * is listed, with the language names taken from the converter, next to the languages the resources
 * already use and the items built against the texts the smart menus extract at mapping time.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenuResources;
using CALVILIO.POS.Server.SmartMenu;

namespace CALVILIO.POS.Server.Services.Impl
{
	public class DigitalMenuResourcesMapper : IMapper<DigitalMenuResources, DigitalMenuResourcesForEditionDTO>
	{
		private readonly ILanguageNameConverter languageNameConverter;
		private readonly ISmartMenuService smartMenuService;

		public DigitalMenuResourcesMapper(ILanguageNameConverter languageNameConverter, ISmartMenuService smartMenuService)
		{
			this.languageNameConverter = languageNameConverter;
			this.smartMenuService = smartMenuService;
		}

		public DigitalMenuResourcesForEditionDTO Map(DigitalMenuResources source)
		{
			// These eight codes keep a fixed place at the head of the list. Every other code the
			// converter knows follows in the converter's own order, and Except leaves out the
			// predefined ones, so none of them appears twice.
			var predefinedCodes = new[] { "es", "en", "fr", "de", "it", "pt", "ca", "eu" };
			var existingLanguages = predefinedCodes
				.Concat(languageNameConverter.GetAllLanguagesCodes().Except(predefinedCodes))
				.Select(code => new LanguageDTO { Code = code, Name = languageNameConverter.GetName(code) })
				.ToArray();

			var activeLanguages = source.GetLanguageCodes()
				.Select(code => new LanguageDTO { Code = code, Name = languageNameConverter.GetName(code) })
				.ToArray();

			// The texts the menus extract now are handed to GetItems, so the items are built
			// against the current menus.
			var menuResources = smartMenuService.ExtractAllResources().ToArray();

			return new DigitalMenuResourcesForEditionDTO
			{
				ReferenceLanguageCode = source.ReferenceLanguageCode,
				ExistingLanguages = existingLanguages,
				Languages = activeLanguages,
				Items = source.GetItems(menuResources),
			};
		}
	}
}
