/*
 * Returns the reseller banner as a Base64 image plus an action string when reseller mode is
 * enabled; otherwise both fields are empty strings.
 */
using System;
using System.IO;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Common
{
    public class GetResellerBannerHandler : AutoCommitMessageHandler<GetResellerBannerRequest>
	{
        private readonly IObjectPersister<ResellerSettings> settingsStore;

        public GetResellerBannerHandler(IObjectPersister<ResellerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        protected override AbstractMessage Process(GetResellerBannerRequest request)
        {
            var settings = settingsStore.Load();
            // Both fields depend on the same flag, so a disabled mode never reads the image file
            // or exposes the stored action.
            var banner = new Bus.Common.DTOs.ResellerBannerDTO()
                             {
                                 Base64Image = settings.IsResellerModeEnabled ? GetImage(settings.BannerImage) : string.Empty,
                                 Action = settings.IsResellerModeEnabled ? settings.BannerAction : string.Empty
                             };
            return new GetResellerBannerResponse() { Banner = banner };
        }

        /// <summary>
        /// A missing file yields an empty string instead of an exception. An existing file is read
        /// whole on each call and Base64-encoded, so 3 bytes become 4 characters.
        /// </summary>
        private string GetImage(string bannerImagePath)
        {
            if (!File.Exists(bannerImagePath))
            {
                return string.Empty;
            }

            var imageBytes = File.ReadAllBytes(bannerImagePath);
            return Convert.ToBase64String(imageBytes);
        }
    }
}
