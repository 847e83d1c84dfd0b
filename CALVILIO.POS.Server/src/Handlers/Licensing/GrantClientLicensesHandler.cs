/*
 * Decides which licenses a connecting client terminal receives and asks the license manager for
 * each one. Process validates the sender's machine type, loads server settings, refuses hub
 * clients on a lite license, resolves the sender's POS and calls GrantRequiredLicenses. That
 * method chains one lazy Request* iterator per license family; each yields at most one result, and
 * the manager is only asked when AddRange enumerates it. Regular and cash-control licenses are
 * bound to the client-supplied machine id, while the remaining licenses are requested under a
 * machine id generated on the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Bus.Licensing.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Server.Handlers.Common;
using SenderDTO = CALVILIO.POS.Bus.Common.DTOs.SenderDTO;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.Licensing
{
    public partial class GrantClientLicensesHandler
        : AutoCommitMessageHandler<GrantClientLicensesRequest>
    {
        private readonly ILicenseManager manager;
        private readonly IPosRepository repository;
        private readonly IMachineIdGenerator generator;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IUserRepository userRepository;

        public GrantClientLicensesHandler(ILicenseManager manager,
                                          IPosRepository repository,
                                          IObjectPersister<ServerSettings> settingsStore,
                                          IMachineIdGenerator generator,
                                          IWorkplaceRepository workplaceRepository,
                                          IUserRepository userRepository)
        {
            this.manager = manager;
            this.repository = repository;
            this.settingsStore = settingsStore;
            this.generator = generator;
            this.workplaceRepository = workplaceRepository;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(GrantClientLicensesRequest request)
        {
            // The sender's machine type must convert to a defined MachineType value; an undefined
            // number fails here, before any license is requested.
            CALVILIO.Common.DBC.Check.Require(Enum.IsDefined(typeof(MachineType), request.Sender.MachineType.ToCommon()), "MachineType desconocido. Revisa si alguna aplicación web lo están enviando mal");
            var settings = settingsStore.Load();
            
            // Must run before any Request* call, so a rejected hub client triggers no license
            // request at all.
            CheckHubMode(request, settings);

            // Senders without a PosId get PosBase.Null, and the cash-control and card-processor
            // checks then read that object's settings.
            var pos = request.Sender.PosId.ToMaybe()
                             .Convert(id => repository.FindById(request.Sender.PosId.Value))
                             .GetValueOr(PosBase.Null);

            var granted = GrantRequiredLicenses(request.Sender, pos, request.MachineId, settings);

            var response = new GrantClientLicensesResponse
                           {
                               Licenses = granted
                           };

            return response;
        }

        private GrantedLicenseDTO[] GrantRequiredLicenses(SenderDTO sender,
                                                          PosBase pos,
                                                          string machineId,
                                                          ServerSettings settings)
        {
            // The result holds one entry per license asked for, in this fixed order, including
            // denied ones with Granted false. Families that do not apply to the machine add
            // nothing.
            var licenses = new List<GrantedLicenseDTO>();

            // Consume licencias regulares POS y KDS
            licenses.AddRange(RequestRegularLicense(sender.MachineType.ToCommon(), machineId));

            // Licencia de control de efectivo
            licenses.AddRange(RequestCashControlLicense(sender.MachineType.ToCommon(), pos, machineId));

            // Licencia de fidelización
            licenses.AddRange(RequestLoyaltyLicense(sender.MachineType.ToCommon(), settings));

            // Licencia de plataforma de reparto
            licenses.AddRange(RequestDeliveryPlatformLicense(sender.MachineType.ToCommon(), settings));

            //cover
            licenses.AddRange(RequestCoverManagerLicense(sender.MachineType.ToCommon(), settings));

            //eveve
            licenses.AddRange(RequestEveveLicense(sender.MachineType.ToCommon(), settings));

            // Licencia TPV virtual
            licenses.AddRange(RequestCardProcessorLicense(pos, sender.MachineType.ToCommon(), settings));

            return licenses.ToArray();
        }

        private IEnumerable<GrantedLicenseDTO> RequestCoverManagerLicense(
            MachineType machineType,
            ServerSettings settings)
        {
            string generatedMachineId = generator.Generate();

            // Only Pos and SmartphoneOrTablet senders with the module enabled get a request, made
            // under the server-generated id rather than the client's.
            if ((machineType.IsIn(MachineType.Pos, MachineType.SmartphoneOrTablet)) && settings.EnableCoverManagerReservationModule)
            {
                yield return RequestLicense("CoverManager", generatedMachineId);
            }
        }

        private IEnumerable<GrantedLicenseDTO> RequestEveveLicense(
            MachineType machineType,
            ServerSettings settings)
        {
            string generatedMachineId = generator.Generate();

            // Same rule as the CoverManager request, gated by the Eveve setting instead.
            if ((machineType.IsIn(MachineType.Pos, MachineType.SmartphoneOrTablet)) && settings.EnableEveveReservationModule)
            {
                yield return RequestLicense("Eveve", generatedMachineId);
            }
        }

        private IEnumerable<GrantedLicenseDTO> RequestCardProcessorLicense(
            PosBase pos,
            MachineType machineType,
            ServerSettings settings)
        {
            string generatedMachineId = generator.Generate();
            bool requestLicense = machineType.IsIn(MachineType.Pos, MachineType.SmartphoneOrTablet);
            // A POS needs its own license when its card processor is enabled and the settings
            // file's type test returns false.
            bool posNeedLicense = pos.CardProcessor.Enabled && pos.CardProcessor.SettingsFile.IsAgoraPay() == false;
            // Table payment in any non-standalone installation also requires the license. Because
            // of short-circuit evaluation, the workplace is read only when the installation is not
            // Standalone.
            bool hubMode = settings.InstallationType != InstallationType.Standalone && workplaceRepository.Get().EnableTablePayment;

            if (requestLicense && (posNeedLicense || hubMode))
            {
                yield return RequestLicense("CardProcessor", generatedMachineId);
            }
        }

        /// <summary>
        /// A hub client cannot work with a lite licence, so no licence is granted to its terminals.
        /// </summary>
        private void CheckHubMode(GrantClientLicensesRequest request, ServerSettings settings)
        {
            // Other installation types, or a non-lite license, pass through with no effect.
            if (settings.InstallationType == InstallationType.HubClient && manager.IsLite)
                throw new CALVILIO.POS.Common.Exceptions.DomainException(CALVILIO.POS.Common.Localization.Localize.Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_CANNOT_COMMUNICATE_HUB_CLIENT_IN_LITE));
        }

        private IEnumerable<GrantedLicenseDTO> RequestRegularLicense(MachineType machineType, string machineId)
        {
            // Each machine type gets one regular license, tried from the most specific module
            // downward. Pos tries POS (or POSLite on a lite manager), then WebPos, then Devices;
            // the other two types try their own module, then Devices. Machine types not listed
            // yield nothing.
            switch (machineType)
            {
                case MachineType.Pos:
                    yield return RequestLicense(manager.IsLite ? "POSLite" : "POS", new [] { "WebPos", "Devices" }, machineId);
                    break;
                case MachineType.SmartphoneOrTablet:
                    yield return RequestLicense("SmartphoneOrders", "Devices", machineId);
                    break;
                case MachineType.KitchenDisplay:
                    yield return RequestLicense("KitchenDisplays", "Devices", machineId);
                    break;
                    
            }
        }

        private IEnumerable<GrantedLicenseDTO> RequestCashControlLicense(MachineType machineType,
                                                                         PosBase pos,
                                                                         string machineId)
        {
            // Only POS terminals with cash control enabled ask for this license; the
            // hardware-specific module is tried first and CashControl is the fallback.
            if (machineType == MachineType.Pos && pos.CashControl.Enabled)
            {
                var module = GetRequiredCashControlModule(pos);

                yield return RequestLicense(module, "CashControl", machineId);
            }
        }

        private IEnumerable<GrantedLicenseDTO> RequestLoyaltyLicense(MachineType machineType, ServerSettings settings)
        {
            var generatedMachineId = generator.Generate();
            // Loyalty needs both the integration-services module and its loyalty option enabled,
            // and only POS terminals ask for it.
            if (machineType == MachineType.Pos && settings.EnableIntegrationServicesModule && settings.EnableIntegrationServicesLoyalty)
            {
                yield return RequestLicense("IntegrationServices", generatedMachineId);
            }
        }

        private IEnumerable<GrantedLicenseDTO> RequestDeliveryPlatformLicense(MachineType machineType,
                                                                              ServerSettings settings)
        {
            var generatedMachineId = generator.Generate();

            // Only the Pos case can yield; every other machine type leaves the switch with no
            // request.
            switch (machineType)
            {
                case MachineType.Pos:
                    if (settings.EnableDeliveryModule)
                    {
                        // Los repartidors deben poder hacer login más de una vez, por eso comprobamos si ya existe uno en la base de datos
                        if (userRepository.FindAll().Any(x => x.IsDeliveryPerson && x.UseDeliveryPlatform))
                        {
                            yield return RequestLicense("Delivery", generatedMachineId);
                        }
                    }
                    break;
            }
        }

        private static string GetRequiredCashControlModule(PosBase pos)
        {
            // A POS with cash control enabled but no settings file fails this check. Since the
            // check runs inside the iterator, the exception surfaces when GrantRequiredLicenses
            // enumerates it.
            CALVILIO.Common.DBC.Check.Require(pos.CashControl.SettingsFile != null, "El tpv no tiene asignada configuración de máquina de control de efectivo");
            var module = pos.CashControl.SettingsFile.GetCashControlType();
            // Two type strings are renamed to other module names before the request; any other
            // type string is used unchanged as the module name.
            if (module == "cashprotect")
            {
                module = "cashlogy";
            }
            if (module == "cashdrows")
            {
                module = "cashdro";
            }
            return module;
        }

        private GrantedLicenseDTO RequestLicense(string module, string machineId)
        {
            // Module and machine id are passed straight through, and the DTO reports the module
            // name that was actually asked for.
            var granted = manager.RequestLicense(module, machineId);

            return new GrantedLicenseDTO
                   {
                       ModuleName = module,
                       Granted = granted
                   };
        }

        private GrantedLicenseDTO RequestLicense(string specificModule, string fallbackModule, string machineId)
        {
            return RequestLicense(specificModule, new [] { fallbackModule }, machineId);
        }

        /// <summary>
        /// Returns the first granted license, trying the specific module and then each fallback in
        /// order; if none is granted, the specific module's denied DTO is returned. For example,
        /// POS denied, WebPos denied and Devices granted gives ModuleName Devices with Granted
        /// true; all three denied gives POS with Granted false.
        /// </summary>
        private GrantedLicenseDTO RequestLicense(string specificModule, IEnumerable<string> fallbackModules, string machineId)
        {
            var specificLicense = RequestLicense(specificModule, machineId);
            if (specificLicense.Granted)
            {
                return specificLicense;
            }

            // Stops at the first grant, so later fallbacks are never asked.
            foreach (var inner in fallbackModules)
            {
                var fallbackLicense = RequestLicense(inner, machineId);
                if (fallbackLicense.Granted)
                {
                    return fallbackLicense;
                }
            }
            return specificLicense;
        }
    }
}
