/*
 * Saves a production document from the client's edition DTO, rebuilding all its lines, then audits
 * it and returns low-stock warnings. GetProduction loads the existing production or creates a new
 * one, copies the header fields and clears the lines. It then regroups the flat DTO line array:
 * each line with no ParentIndex is a produced line, and lines whose ParentIndex equals that line's
 * array position are the ingredients consumed for it. Process saves, flushes the session, marks
 * the production completed, registers the audit event and asks the stock service for warnings, in
 * that order.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class SaveProductionHandler : AutoCommitMessageHandler<SaveProductionRequest>
    {
        private readonly IProductionRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly ISystemOfMeasurementRepository systemOfMeasurementRepository;
        private readonly IStockService stockService;

        public SaveProductionHandler(IProductionRepository repository, IAuditEventDAO auditory, IWarehouseRepository warehouseRepository,
                                     ISystemOfMeasurementRepository systemOfMeasurementRepository, IStockService stockService)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.warehouseRepository = warehouseRepository;
            this.systemOfMeasurementRepository = systemOfMeasurementRepository;
            this.stockService = stockService;
        }

        protected override AbstractMessage Process(SaveProductionRequest request)
        {
            Production production = GetProduction(request.Data);
            repository.Save(production);
            // The flush sits between Save and Completed, so the saved production's changes are
            // pushed to the database before Completed and the later audit and stock steps run.
            UnitOfWork.CurrentSession.Flush();
            production.Completed();

            auditory.Register(Services.Audit.Event(AuditEventType.Production_Save, request).Text(Res.Msg.MSG_PRODUCTION_SAVED, Services.Audit.String(production)).Details(Services.Audit.Details(production)));

            return new SaveProductionResponse { Data = stockService.CalculateLowStockWarnings(production).ToArray() };
        }

        private Production GetProduction(ProductionForEditionDTO dto)
        {
            // Id 0 marks a new production; any other id loads the stored one, whose header and
            // lines are then overwritten.
            Production production = dto.Id == 0 ? new Production() : repository.FindById(dto.Id);

            production.Date = dto.Date;
            production.DocumentNumber = dto.DocumentNumber;
            production.Notes = dto.Notes;
            production.Warehouse = warehouseRepository.FindById(dto.Warehouse.Id);

            // All existing lines are dropped and rebuilt from the DTO, so any line absent from the
            // request disappears from the production.
            production.ClearLines();
            // Grouping example: for lines [A(null), B(0), C(0), D(null), E(3)], A owns B and C,
            // and D owns E. A line whose ParentIndex points at another child line belongs to no
            // group and is not added.
            dto.Lines.Where(x => x.ParentIndex == null)
                .Select(ownerLine => new { ownerLine, childLines = dto.Lines.Where(x => x.ParentIndex == System.Array.IndexOf(dto.Lines, ownerLine)) })
                .ToArray()
                .Each(group =>
                      {
                          ProductionLine producedLine = ProductionLine.Produced(new ProducedOrConsumedProduct(group.ownerLine.Product.Id, group.ownerLine.Product.Name, group.ownerLine.Product.CostPrice, group.ownerLine.Product.HasLotControl, group.ownerLine.Product.GenerateAutomaticLot),
                                                                                GetUnitOfMeasurement(group.ownerLine.ProductionUnit),
                                                                                group.ownerLine.QuantityInProductionUnit.Value,
                                                                                GetUnitOfMeasurement(group.ownerLine.StockUnit),
                                                                                group.ownerLine.QuantityInStockUnit,
                                                                                group.ownerLine.ShrinkPercentage / 100,
                                                                                GetQuantityByLots(group.ownerLine)
                              );

                          // Consumed lines take stock-unit values only and receive the produced
                          // line, which ties each ingredient to its output. An owner with no
                          // children gives an empty array.
                          ProductionLine[] consumedLines = group.childLines.Select(childLine => ProductionLine.Consumed(new ProducedOrConsumedProduct(childLine.Product.Id, childLine.Product.Name, childLine.Product.CostPrice, childLine.Product.HasLotControl, group.ownerLine.Product.GenerateAutomaticLot),
                                                                                                                        GetUnitOfMeasurement(childLine.StockUnit),
                                                                                                                        childLine.QuantityInStockUnit,
                                                                                                                        childLine.ShrinkPercentage / 100,
                                                                                                                        GetQuantityByLots(childLine),
                                                                                                                        producedLine
                              )).ToArray();

                          production.AddLines(producedLine, consumedLines);
                      });

            return production;
        }

        private UnitOfMeasurement GetUnitOfMeasurement(UnitOfMeasurementDTO dto)
        {
            SystemOfMeasurement system = systemOfMeasurementRepository.GetSystemByUnit(dto.Id);
            // An unknown unit id yields null rather than throwing, both when no system contains it
            // and when the found system lacks that unit.
            if (system == null) return null;
            return system.GetAllUnits().FirstOrDefault(u => u.Id == dto.Id);
        }

        private QuantityByLot[] GetQuantityByLots(ProductionLineForEditionDTO line)
        {
            // Lot quantities take the sign of the line's production quantity: positive when it is
            // above zero, otherwise negative. A consumed line with a null production quantity
            // turns a lot quantity of 5 into -5; a value of 0 also gives -1.
            int sign = line.QuantityInProductionUnit > 0 ? 1 : -1;
            return line.QuantityByLots.Select(x => new QuantityByLot(new PurchasedLot(x.Lot.Id, x.Lot.Number), sign*x.Quantity)).ToArray();
        }
    }
}
