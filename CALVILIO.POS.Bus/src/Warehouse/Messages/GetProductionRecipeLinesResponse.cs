/*
 * Bus response splitting its result into one produced line and an array of consumed lines, all
 * production-line-for-edition DTOs, both started non-null by the constructor.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductionRecipeLinesResponse : AbstractMessage
{
    public GetProductionRecipeLinesResponse()
    {
        this.ProducedLine = new ProductionLineForEditionDTO();
        this.ConsumedLines = [];
    }

    public ProductionLineForEditionDTO ProducedLine { get; set; }
    public ProductionLineForEditionDTO[] ConsumedLines { get; set; }
}
