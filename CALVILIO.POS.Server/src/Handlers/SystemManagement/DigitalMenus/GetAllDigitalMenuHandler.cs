/*
 * Lists every stored digital menu as list DTOs sorted by Id. It marks how many of them the
 * SmartMenu license count covers, so the client can show which menus are licensed.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus
{
    public class GetAllDigitalMenuHandler : AutoCommitMessageHandler<GetAllDigitalMenusRequest>
    {
        private readonly IDigitalMenuRepository repository;
        private readonly IMapper<DigitalMenu, Bus.SystemManagement.DTOs.DigitalMenuInListDTO> mapper;
        private readonly ILicenseManager licenseManager;

        public GetAllDigitalMenuHandler(IDigitalMenuRepository repository, IMapper<DigitalMenu, Bus.SystemManagement.DTOs.DigitalMenuInListDTO> mapper, ILicenseManager licenseManager)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.licenseManager = licenseManager;
        }

        protected override AbstractMessage Process(GetAllDigitalMenusRequest request)
        {
            var amountLicensesSmartMenu = this.licenseManager.GetTotalLicenses("SmartMenu");
            // ToArray is needed before the flags are set below. Without it the sequence would be
            // mapped again each time it is enumerated, and the HasLicense values set on the Take
            // items would not reach the response.
            var digitalMenus = this.repository.FindAll().Select(this.mapper.Map).OrderBy(x => x.Id).ToArray();
            // Licenses go to the lowest Ids first. With 3 licenses and menus 2, 5, 7 and 9, only
            // 2, 5 and 7 are set. A count of zero or less sets none, and a count above the number
            // of menus sets all.
            digitalMenus.Take(amountLicensesSmartMenu).Each(x => x.HasLicense = true);
            return new GetAllDigitalMenusResponse { All = digitalMenus };
        }
    }
}
