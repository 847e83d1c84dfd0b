/*
 * Builds the editing DTO for a document series. The proposed next number is the last number plus
 * one, and every DocumentType value is offered as a choice. IsInUse reports whether the series is
 * referenced anywhere. That check reads all workplaces and all warehouses and asks the series
 * repository for the highest number stored under the series' name.
 */
using CALVILIO.Common.Extensions;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using System;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SerieToSerieForEditionDTOMapper : IMapper<Serie, SerieForEditionDTO>
    {
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly ISerieRepository serieRepository;

        public SerieToSerieForEditionDTOMapper(IWorkplaceRepository workplaceRepository, IWarehouseRepository warehouseRepository, ISerieRepository serieRepository)
        {
            this.workplaceRepository = workplaceRepository;
            this.warehouseRepository = warehouseRepository;
            this.serieRepository = serieRepository;
        }

        public SerieForEditionDTO Map(Serie source)
        {
            // With LastNumber 41, NewNextNumber is proposed as 42.
            return new SerieForEditionDTO
            {
                Id = source.Id,
                Type = source.DocumentType,
                Name = source.Name,
                NewNextNumber = source.LastNumber + 1,
                ExistingTypes = (DocumentType[])Enum.GetValues(typeof(DocumentType)),
                IsInUse = SerieInUse(source)
            };
        }

        /// <summary>
        /// True if any of three checks holds. A workplace names the series in one of its twelve
        /// regular or training series slots, a warehouse uses it, or the repository finds a number
        /// above zero under its name.
        /// </summary>
        private bool SerieInUse(Serie source)
        {
            var isUsedInWorkplace = workplaceRepository.FindAll().Any(workplace => source.IsIn(
                    workplace.BasicInvoiceSerie,
                    workplace.DeliveryNoteSerie,
                    workplace.StandardInvoiceSerie,
                    workplace.StandardRefundSerie,
                    workplace.BasicRefundSerie,
                    workplace.SalesOrderSerie,

                    workplace.TrainingBasicInvoiceSerie,
                    workplace.TrainingDeliveryNoteSerie,
                    workplace.TrainingStandardInvoiceSerie,
                    workplace.TrainingStandardRefundSerie,
                    workplace.TrainingBasicRefundSerie,
                    workplace.TrainingSalesOrderSerie));
            
            var isUsedInWarehouse = warehouseRepository.FindAll().Any(x => x.UsesSerie(source));

            // A maximum of 0 counts as unused, so only stored numbers from 1 upward mark the
            // series as taken.
            var isUsedInErpDeliveryNote = serieRepository.GetMaxExistingNumber(source.Name) > 0;

            return isUsedInWorkplace || isUsedInWarehouse || isUsedInErpDeliveryNote;
        }
    }
}
