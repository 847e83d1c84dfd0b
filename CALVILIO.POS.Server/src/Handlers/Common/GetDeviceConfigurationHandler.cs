/*
 * Builds the complete start-up configuration for one terminal from its stored POS record, the
 * server settings and its workplace's fiscal setup. Process finds the POS by the sender's id and
 * loads ServerSettings once. It then passes these to private helpers that map the customer
 * display, the action-button profile, the fingerprints and the certificate expiry into a single
 * GetDeviceConfigurationResponse. A POS type outside the three handled cases makes the type
 * switches throw ArgumentException, which fails the whole request.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Handlers.Common;

public class GetDeviceConfigurationHandler(IPosRepository posRepository, IMapper<CustomerDisplayConfiguration, CustomerDisplayConfigurationDTO> displayConfigurationMapper, IObjectPersister<ServerSettings> settingsStore, ICustomActionButtonRepository customActionButtonRepository, IMapper<Domain.Display.CustomActionButton, Bus.SystemManagement.DTOs.ActionButtonDefinitionDTO> customActionButtonMapper, IMapper<SerialPortConfiguration, Bus.Sales.Restaurant.DTOs.SerialPortConfigurationDTO> portConfigMapper, IUserRepository userRepository) : AutoCommitMessageHandler<GetDeviceConfigurationRequest>
{
    /// <summary>
    /// Maps the stored POS type to the client machine category: smartphones and tablets share one
    /// category, and any other type throws.
    /// </summary>
    private MachineType GetMachineType(PosBase pos)
    {
        switch (pos.Type)
        {
            case PosType.POS:
                return MachineType.Pos;
            case PosType.SMARTPHONE:
                return MachineType.SmartphoneOrTablet;
            case PosType.TABLET:
                return MachineType.SmartphoneOrTablet;
            default:
                throw new ArgumentException("No se reconece el tipo de TPV {0}".F(pos.Type.GetDescription()));
        }
    }

    /// <summary>
    /// Gives each handled POS type its own fixed application name; unlike GetMachineType, the
    /// smartphone and tablet cases differ here.
    /// </summary>
    private string GetApplicatonName(PosBase pos)
    {
        switch (pos.Type)
        {
            case PosType.POS:
                return "AgoraPos";
            case PosType.SMARTPHONE:
                return "AgoraSmartPhone";
            case PosType.TABLET:
                return "AgoraTablet";
            default:
                throw new ArgumentException("No se reconece el tipo de TPV {0}".F(pos.Type.GetDescription()));
        }
    }

    protected override AbstractMessage Process(GetDeviceConfigurationRequest request)
    {
        var pos = posRepository.FindById(request.Sender.PosId.Value);
        // An unknown POS id ends the request with a DomainException carrying a localized message
        // that includes the id.
        if (pos == null)
            throw new DomainException(
                Localize.Text(Res.Msg.MSG_POS_DOES_NOT_EXISTS, request.Sender.PosId.Value));

        // Loaded once and passed to GetCurrentDisplayProfile, so the response and the button
        // profile use the same settings snapshot.
        var settings = settingsStore.Load();
        var wrkPlace = pos.Workplace;
        // A missing settings file becomes an empty string rather than null, and HubUrl is filled
        // only for HubClient installations. TicketBAI takes precedence: if both fiscal flags are
        // true, FiscalSystem is TicketBAI, and its certificate supplies the expiry because the ??
        // falls back to Verifactu only when the TicketBAI helper returns null.
        return new GetDeviceConfigurationResponse
            {
                CustomerDisplayConfiguration =
                    displayConfigurationMapper.Map(pos.CustomerDisplay),
                DisplayProfile = GetCurrentDisplayProfile(pos, settings),
                InstallationType = settings.InstallationType,
                UseCardProcessor = pos.CardProcessor.Enabled,
                XmlCardProcessorSettings = pos.CardProcessor.SettingsFile == null ? string.Empty : pos.CardProcessor.SettingsFile.Content,
                UseCashControl = pos.CashControl.Enabled,
                XmlCashControlSettings = pos.CashControl.SettingsFile == null ? string.Empty : pos.CashControl.SettingsFile.Content,
                Type = pos.Type,
                EnableAttendanceModule = settings.EnableAttendanceModule,
                UseFingerprintReader = pos.UseFingerprintReader,
                MachineType = GetMachineType(pos),
                ApplicationName = GetApplicatonName(pos),
                UseScale = pos.Scale.Enabled,
                ScalePortConfiguration = portConfigMapper.Map(pos.Scale.PortConfig),
                Fingerprints = GetFingerprints(pos),
                FiscalSystem = wrkPlace.EnableTicketBAI ? FiscalSystem.TicketBAI : wrkPlace.EnableVerifactu ? FiscalSystem.Verifactu : FiscalSystem.None,
                FiscalSystemCertificateExpirationdate = GetTicketBAICertificateExpirationDate(wrkPlace) ?? GetVerifactuCertificateExpirationDate(wrkPlace),
                AdminHttpPort = settings.HttpAdminPort,
                AdminHttpUseSsl = settings.EnableHttpAdminSSL,
                HubUrl = settings.InstallationType == InstallationType.HubClient ? settings.HubUrl : string.Empty
            };
    }

    /// <summary>
    /// Returns null when Verifactu is off. Otherwise it loads the certificate from the stored
    /// content and password and returns its NotAfter. A failed load propagates and fails the whole
    /// request.
    /// </summary>
    private DateTime? GetVerifactuCertificateExpirationDate(Workplace workplace)
    {
        if (!workplace.EnableVerifactu)
        {
            return null;
        }

        var certificate = CertificateLoader.Load(workplace.SifSettings.CertFileContent, workplace.SifSettings.CertPassword);

        return certificate.NotAfter;
    }

    /// <summary>
    /// Same as the Verifactu helper, but for the TicketBAI certificate; its null result is what
    /// lets the caller fall back to Verifactu.
    /// </summary>
    private DateTime? GetTicketBAICertificateExpirationDate(Workplace workplace)
    {
        if (!workplace.EnableTicketBAI)
        {
            return null;
        }

        var certificate = CertificateLoader.Load(workplace.TicketBAISettings.CertFileContent, workplace.TicketBAISettings.CertPassword);

        return certificate.NotAfter;
    }

    /// <summary>
    /// Returns an empty array when the reader is disabled. Otherwise it keeps users valid for this
    /// POS's group, materializes them, and projects each user with the raw data of all their
    /// fingerprints.
    /// </summary>
    private Bus.Security.DTOs.UserFingerprintDTO[] GetFingerprints(PosBase pos)
    {
        if (!pos.UseFingerprintReader)
        {
            return Array.Empty<Bus.Security.DTOs.UserFingerprintDTO>();
        }

        return userRepository.FindAll()
            .Where(x => x.IsValidForPosGroup(pos.Group.Id))
            .ToArray()
            .Select(x => new Bus.Security.DTOs.UserFingerprintDTO
            {
                UserId = x.Id,
                UserName = x.Name,
                Fingerprints = x.Fingerprints.Select(f => f.Data).ToArray()
            })
            .ToArray();
    }

    /// <summary>
    /// Custom buttons from the repository are mapped to DTOs and, together with the enabled
    /// modules, feed ActionButtonFactory. The factory then decides per button id whether that
    /// button is allowed for this POS type and view.
    /// </summary>
    private CurrentActionDisplayProfileDTO GetCurrentDisplayProfile(PosBase pos, ServerSettings settings)
    {
        var displayProfile = pos.ActionDisplayProfile;
        var customButtonsConfig = customActionButtonRepository.FindAll()
            .Select(x => customActionButtonMapper.Map(x))
            .ToArray();
        var factory = ActionButtonFactory.CreateFactory(settings.GetEnabledModules().ToArray(),
            customButtonsConfig);

        // NumberOfTicketLines is read only for smartphone profiles, via a cast to the smartphone
        // profile type, and is null for every other type.
        return new CurrentActionDisplayProfileDTO
        {
            SelectSaleLocationActions = GetButtons(displayProfile.SelectLocationActions, ActionButtonVisibility.SelectLocationView),
            QuickActions = GetButtons(displayProfile.QuickActions, ActionButtonVisibility.MainView),
            CommonActions = GetButtons(displayProfile.CommonActions, ActionButtonVisibility.MainView),
            OtherActions = GetButtons(displayProfile.OtherActions, ActionButtonVisibility.MainView),
            ButtonSize = displayProfile.ValueButtonSize,
            NumberOfProductGroupRows = displayProfile.NumberOfProductGroupRows,
            PagerMode = displayProfile.PagerMode,
            MainViewActionButtonColumns = displayProfile.MainViewActionButtonColumns,
            MainViewActionButtonRows = displayProfile.MainViewActionButtonRows,
            SelectSaleLocationViewActionButtonColumns = displayProfile.SelectSaleLocationViewActionButtonColumns,
            SelectSaleLocationViewActionButtonRows = displayProfile.SelectSaleLocationViewActionButtonRows,
            NumberOfTicketLines = displayProfile.Type != PosType.SMARTPHONE ? null : displayProfile.As<Domain.Display.SmartphoneActionDisplayProfile>().NumberOfTicketLines,
            Type = displayProfile.Type
        };

        // Local function capturing factory and pos. A disabled id is replaced by a fixed
        // placeholder Guid instead of being dropped, so count and positions are kept: [A, B, C]
        // with B disabled becomes [A, placeholder, C].
        Guid[] GetButtons(System.Collections.Generic.IEnumerable<Guid> buttonIds, ActionButtonVisibility visibility)
        {
            return buttonIds
                .Select(id => factory.IsButtonEnabled(pos.Type, visibility, id) ? id : Guid.Parse("{ACA17932-E0EF-4313-A193-A186B8381BB3}"))
                .ToArray();
        }
    }
}
