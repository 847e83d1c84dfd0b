/*
 * Creates or updates a kitchen display from an edit DTO and audits the result. Process calls
 * GetKitchenDisplay, which picks a new or loaded entity by Id, copies the scalar settings,
 * resolves linked preparation types, preparation orders and sale centers by id, and applies rules
 * that depend on the display type. Process then saves the entity and registers a
 * KitchenDisplay_Save event with its text and details. The audit is built after Save from the same
 * entity object, so it reflects the values just written.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenDisplays
{
    public class SaveKitchenDisplayHandler : AutoCommitMessageHandler<SaveKitchenDisplayRequest>
    {
        #region Private Fields

        private readonly IKitchenDisplayRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IPreparationTypeRepository preparationTypeRepository;
        private readonly IPreparationOrderRepository preparationOrderRepository;

        #endregion

        #region Public Methods & Operators

        public SaveKitchenDisplayHandler(
            IKitchenDisplayRepository repository,
            IAuditEventDAO auditory,
            ISaleCenterRepository saleCenterRepository, IPreparationTypeRepository preparationTypeRepository, IPreparationOrderRepository preparationOrderRepository)
        {
            this.repository = repository;
            this.saleCenterRepository = saleCenterRepository;
            this.preparationTypeRepository = preparationTypeRepository;
            this.preparationOrderRepository = preparationOrderRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SaveKitchenDisplayRequest message)
        {
            var kitchenDisplay = GetKitchenDisplay(message.Data);

            repository.Save(kitchenDisplay);

            // ***************   AUDITORIA   ********************************

            auditory.Register(Services.Audit.Event(AuditEventType.KitchenDisplay_Save, message)
                .Text(Res.Msg.MSG_KITCHEN_DISPLAY_SAVED, Services.Audit.String(kitchenDisplay))
                .Details(Services.Audit.Details(kitchenDisplay)));

            // ***************************************************************

            return new SaveKitchenDisplayResponse();
        }

        /// <summary>
        /// Id 0 means a new display; any other Id loads the stored one, and every field set below
        /// takes the DTO's value.
        /// </summary>
        private KitchenDisplay GetKitchenDisplay(KitchenDisplayForEditionDTO dto)
        {
            var kitchenDisplay = dto.Id == 0
                ? new KitchenDisplay()
                : repository.FindById(dto.Id);

            // The name is trimmed before storing, so " Grill " is saved as "Grill".
            kitchenDisplay.Name = dto.Name.Trim();
            kitchenDisplay.Type = dto.Type;
            kitchenDisplay.PrinterName = dto.PrinterName;
            kitchenDisplay.PreparationEntryDirection = dto.PreparationEntryDirection;
            kitchenDisplay.ConsolidateLinesOnScreen = dto.ConsolidateLinesOnScreen;
            // Restaurant displays always get Manual print mode and no print-line consolidation,
            // whatever the DTO says; other types keep the DTO values.
            kitchenDisplay.PrintMode = dto.Type == KitchenDisplayType.Restaurant
                ? DisplayPreparationPrintMode.Manual
                : dto.PrintMode;
            kitchenDisplay.ConsolidateLinesOnPrint = dto.Type == KitchenDisplayType.Restaurant 
                ? false
                : dto.ConsolidateLinesOnPrint;
            kitchenDisplay.Rows = dto.Rows;
            kitchenDisplay.VisualizationMode = dto.VisualizationMode;
            kitchenDisplay.MarkAsServedOnReadyToServe = dto.MarkAsServedOnReadyToServe;

            // Each id is looked up on its own; ids with no matching record come back null and are
            // dropped. For example, a DTO listing ids 4 and 9 where only 4 exists links just one
            // preparation type. Preparation orders and sale centers below follow the same rule.
            var preparationTypes = dto.PreparationTypes
                .Select(x => preparationTypeRepository.FindById(x.Id))
                .Where(x => x != null)
                .ToArray();

            var preparationOrders = dto.PreparationOrders
                .Select(x => preparationOrderRepository.FindById(x.Id))
                .Where(x => x != null)
                .ToArray();

            var saleCenters = dto.SaleCenters
                .Select(x => saleCenterRepository.FindById(x.Id))
                .Where(x => x != null)
                .ToArray();

            kitchenDisplay.EnableFinishCookingButton = dto.EnableFinishCookingButton;
            kitchenDisplay.EnablePrintOrderButton = dto.EnablePrintOrderButton;
            kitchenDisplay.EnableServePreparationButton = dto.EnableServePreparationButton;
            kitchenDisplay.EnableStartCookingButton = dto.EnableStartCookingButton;
            kitchenDisplay.AcceptServedPreparationTimeInMinutes = dto.AcceptServedPreparationTimeInMinutes;

            kitchenDisplay.SetPreparationTypes(preparationTypes);
            kitchenDisplay.SetPreparationOrders(preparationOrders);
            kitchenDisplay.SetSaleCenters(saleCenters);
            // Restaurant displays get an empty style-rule string. Only FastFood displays keep
            // secondary line statuses; every other type passes an empty collection, while main
            // line statuses are always taken from the DTO.
            kitchenDisplay.SetJsonStyleRules(dto.Type == KitchenDisplayType.Restaurant ? "" : dto.JsonStyleRules);
            kitchenDisplay.SetLineStatuses(dto.MainLineStatuses,
                dto.Type == KitchenDisplayType.FastFood ? dto.SecondaryLineStatuses : []);
            kitchenDisplay.SetCounterFilterStatuses(dto.CounterFilterStatuses);

            return kitchenDisplay;
        }

        #endregion
    }
}
