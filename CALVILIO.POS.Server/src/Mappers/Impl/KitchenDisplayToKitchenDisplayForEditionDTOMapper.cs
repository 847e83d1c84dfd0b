using System;
using System.Linq;

using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Infrastructure.Printing;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Represents a kitchen display mapper to convert 
    /// KitchenDisplay domain objects to the Data Transfer 
    /// Object KitchenDisplayForEditionDTO.
    /// </summary>
    public class KitchenDisplayToKitchenDisplayForEditionDTOMapper : IMapper<KitchenDisplay,KitchenDisplayForEditionDTO>
    {
        /// <summary>
        /// Represents a sale center mapper to convert 
        /// SaleCenter domain objects to the Data Transfer Object SaleCenterInListDTO.
        /// </summary>
        private readonly IMapper<SaleCenter, SaleCenterInListDTO> saleCenterInListMapper;

        /// <summary>
        /// Represents a sale center repository to access SaleCenter data.
        /// </summary>
        private readonly ISaleCenterRepository saleCenterRepository;

        /// <summary>
        /// Represents a Preparation Type repository to access Preperation Type data.
        /// </summary>
        private readonly IPreparationTypeRepository preparationTypeRepository;

        /// <summary>
        /// Represents a Preparation Type mapper object.
        /// </summary>
        private readonly IMapper<PreparationType,PreparationTypeInListDTO> preparationTypeInListMapper;

        /// <summary>
        /// Respresents an object that allow access to printing task.
        /// </summary>
        private readonly IPrinterManager printerManager;

        /// <summary>
        /// Represents a Preparation Order mapper object.
        /// </summary>
        private readonly IMapper<PreparationOrder,PreparationOrderInListDTO> preparationOrderInListMapper;

        /// <summary>
        /// Represents a Preparation Order repository to access Preparation Order data.
        /// </summary>
        private readonly IPreparationOrderRepository preparationOrderRepository;

        #region constructor

        /// <summary>
        /// Initializes a new instance of the KitchenDisplayToKitchenDisplayForEditionDTOMapper 
        /// class with the respective indicated parameters.
        /// </summary>
        /// <param name="saleCenterInListMapper">The sale center mapper used to get sale centers DTO in list.</param>
        /// <param name="preparationTypeInListMapper">The preparation type mapper used to get preparation types DTO in list.</param>
        /// <param name="saleCenterRepository">The Sale Center repository.</param>
        /// <param name="preparationTypeRepository">The Preparation Type repository.</param>
        /// <param name="printerManager">The printer manager.</param>
        /// <param name="preparationOrderInListMapper">The prepareation order in list mapper.</param>
        /// <param name="preparationOrderRepository">The preparation order repository.</param>
        public KitchenDisplayToKitchenDisplayForEditionDTOMapper(IMapper<SaleCenter, SaleCenterInListDTO> saleCenterInListMapper,
                                                                 IMapper<PreparationType,PreparationTypeInListDTO> preparationTypeInListMapper,
                                                                 ISaleCenterRepository saleCenterRepository,
                                                                 IPreparationTypeRepository preparationTypeRepository,
                                                                 IPrinterManager printerManager,
                                                                 IMapper<PreparationOrder,PreparationOrderInListDTO> preparationOrderInListMapper,
                                                                 IPreparationOrderRepository preparationOrderRepository)
        {
            // Dependencies are stored as given and never checked for null, so a missing one only
            // fails when Map uses it.
            this.saleCenterInListMapper      = saleCenterInListMapper;
            this.preparationTypeInListMapper = preparationTypeInListMapper;
            this.saleCenterRepository        = saleCenterRepository;
            this.preparationTypeRepository   = preparationTypeRepository;
            this.printerManager              = printerManager;
            this.preparationOrderInListMapper= preparationOrderInListMapper;
            this.preparationOrderRepository  = preparationOrderRepository;
        }

        #endregion

        /// <summary>
        /// Converts an KitchenDisplay domain object to its corresponding Data Transfer Object.
        /// </summary>
        /// <param name="source">The domain object.</param>
        /// <returns>The corresponding Data Transfer Object.</returns>
        public KitchenDisplayForEditionDTO Map(KitchenDisplay source)
        {
            // The edit screen receives both the display's current settings and every option it may
            // choose from, so one call fills the whole form. Each option list comes from a full
            // repository read.
            return new KitchenDisplayForEditionDTO
            {
                Id                                    = source.Id,
                ExistingSaleCenters                   = saleCenterRepository.FindAll()
                                                                            .Select((x)=>{return saleCenterInListMapper.Map(x);})
                                                                            .ToArray(), 
                ExistingPreparationTypes              = preparationTypeRepository.FindAll()
                                                                            .Select((x)=>{return preparationTypeInListMapper.Map(x);})
                                                                            .ToArray(), 
                ExistingTypes                         = ((KitchenDisplayType[])Enum.GetValues(typeof(KitchenDisplayType))).ToArray(),
                SaleCenters                           = source.SaleCenters.Select((x) => { return saleCenterInListMapper.Map (x); })
                                                                          .ToArray(),
                PreparationTypes                      = source.PreparationTypes.Select((x) => { return preparationTypeInListMapper.Map (x); })
                                                                          .ToArray(),
                PreparationOrders                     =  source.PreparationOrders
                                                               .Where(x=>!x.IsDeleted)
                                                               .Select((x) => { return preparationOrderInListMapper.Map (x); })
                                                               .ToArray(),
                Name                                  = source.Name,        
                Type                                  = source.Type,        
                ExistingPrinters                      = printerManager.GetInstalledPrinters(),
                PrinterName                           = source.PrinterName, 
                ExistingPreparationEntryDirections    = (PreparationEntryDirection[])Enum.GetValues(typeof(PreparationEntryDirection)),
                PreparationEntryDirection             = source.PreparationEntryDirection,
                PrintMode                             = source.PrintMode,   
                ExistingPrintModes                    = (DisplayPreparationPrintMode[])Enum.GetValues(typeof(DisplayPreparationPrintMode)),
                ConsolidateLinesOnScreen              = source.ConsolidateLinesOnScreen, 
                ConsolidateLinesOnPrint               = source.ConsolidateLinesOnPrint,
                ExistingPreparationOrders             = preparationOrderRepository.FindAll()
                                                                            .Select((x)=>{return preparationOrderInListMapper.Map(x);})
                                                                            .ToArray(), 
                JsonStyleRules                        =  source.JsonStyleRules,
                ExistingLineStatuses                  = ((TicketLineStatus[])Enum.GetValues(typeof(TicketLineStatus))).Where(x=> x != TicketLineStatus.New).ToArray(),
                MainLineStatuses                      = source.MainLineStatuses.ToArray(),
                SecondaryLineStatuses                 = source.SecondaryLineStatuses.ToArray(),
                CounterFilterStatuses                 = source.CounterFilterStatuses.ToArray(),
                Rows                                  = source.Rows,
                MarkAsServedOnReadyToServe            = source.MarkAsServedOnReadyToServe,
                EnableFinishCookingButton             = source.EnableFinishCookingButton,
                EnablePrintOrderButton                = source.EnablePrintOrderButton,
                EnableServePreparationButton          = source.EnableServePreparationButton,
                EnableStartCookingButton              = source.EnableStartCookingButton,
                AcceptServedPreparationTimeInMinutes  = source.AcceptServedPreparationTimeInMinutes,
                VisualizationMode                     = source.VisualizationMode,
                ExistingVisualizationModes            = (KitchenDisplayVisualizationMode[])Enum.GetValues(typeof(KitchenDisplayVisualizationMode))
            };
        }
    }
}
