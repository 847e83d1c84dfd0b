/*
 * Produces a zip of PNG QR codes, one per location of a sale centre, for a digital menu's
 * scan-and-pay flow. Process loads the sale centre, server settings, digital menu and workplace
 * using the ids in the request. For each location it builds a payment URL from the menu's global
 * id, a location code, the requested menu mode and an optional price list id. It then renders that
 * URL as a QR image and names the file after the centre and location. The list of files is zipped
 * into the response.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Infrastructure.SmartMenu;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus;

public class GenerateScanAndPayQRZipHandler : AutoCommitMessageHandler<GenerateScanAndPayQRZipRequest>
{
    private readonly IDigitalMenuRepository digitalMenuRepository;
    private readonly ISaleCenterRepository saleCenterRepository;
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly ISmartMenuLocationCodeProvider smartMenuLocationCodeProvider;
    private readonly IWorkplaceRepository workplaceRepository;
    private readonly IReportLocalizer localizer;
    private readonly IQRGenerator QRGenerator; //USED IN Handler Method

    public GenerateScanAndPayQRZipHandler(
        IDigitalMenuRepository digitalMenuRepository,
        ISaleCenterRepository saleCenterRepository,
        IObjectPersister<ServerSettings> settingsStore,
        ISmartMenuLocationCodeProvider smartMenuLocationCodeProvider,
        IWorkplaceRepository workplaceRepository,
        IReportLocalizer localizer,
        IQRGenerator qrGenerator)
    {
        this.digitalMenuRepository = digitalMenuRepository;
        this.saleCenterRepository = saleCenterRepository;
        this.settingsStore = settingsStore;
        this.smartMenuLocationCodeProvider = smartMenuLocationCodeProvider;
        this.workplaceRepository = workplaceRepository;
        this.localizer = localizer;
        this.QRGenerator = qrGenerator;
    }

    /// <summary>
    /// Describes the location by sale centre id, sale centre name and location name, and asks the
    /// code provider for a code scoped to the workplace's global id. Two locations with the same
    /// name in the same centre therefore give the provider identical input.
    /// </summary>
    private string GetLocationHash(SaleCenter saleCenter, SaleLocation location, Workplace workplace)
    {
        var smartMenuPaymentLocation = new SmartMenuPaymentLocation
        {
            SaleCenterId = saleCenter.Id,
            SaleCenterName = saleCenter.Name,
            SaleLocationName = location.Name
        };
        return smartMenuLocationCodeProvider.GenerateLocationCode(workplace.GlobalId, smartMenuPaymentLocation);
    }

    /// <summary>
    /// Replaces each character the platform rejects in file names with an underscore. For example,
    /// centre "Bar/Terrace" with location "T1" yields "Bar_Terrace-T1.png".
    /// </summary>
    private static string SanitizeFilename(string filename)
    {
        StringBuilder sb = new StringBuilder(filename);
        foreach (char c in Path.GetInvalidFileNameChars())
        {
            sb.Replace(c, '_');
        }
        return sb.ToString();
    }

    /// <summary>
    /// Drops the price list id when it equals the menu's own price list, so the URL carries only an
    /// override. With a menu price list of 7, a request for 7 gives null, a request for 9 gives 9,
    /// and a null request stays null.
    /// </summary>
    private static int? GetPriceListId(int? priceListId, DigitalMenu digitalMenu) =>
        priceListId == digitalMenu.PriceList.Id ? null : priceListId;

    protected override AbstractMessage Process(GenerateScanAndPayQRZipRequest message)
    {
        var saleCenter = saleCenterRepository.FindById(message.SaleCenterId);
        var serverSettings = settingsStore.Load();
        var digitalMenu = digitalMenuRepository.FindById(message.DigitalMenuId);
        var workplace = workplaceRepository.FindById(message.WorkplaceId);
        // Every location of the centre gets a code.
        var files = saleCenter.Locations
            .Select(location => new FileContentDTO()
            {
                FileName = SanitizeFilename($"{saleCenter.Name}-{location.Name}.png"),
                Data = QRGenerator.GenerateQR(
                    serverSettings.GetSmartMenuPaymentUrl(
                        digitalMenu.GlobalId,
                        GetLocationHash(saleCenter, location, workplace),
                        message.DigitalMenuMode,
                        GetPriceListId(message.PriceListId, digitalMenu)
                    )
                ).ToPngByteArray()
            })
            .ToList();

        return new GenerateScanAndPayQRZipResponse
        {
            File = files.ToZip()
        };
    }
}
