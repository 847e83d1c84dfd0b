/*
 * Bus request sending a whole production-for-edition DTO, which the constructor creates as a
 * default instance.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetProductionAsPdfRequest : AbstractMessage
{
    public GetProductionAsPdfRequest()
    {
        this.Production = new ProductionForEditionDTO();
    }

    public ProductionForEditionDTO Production { get; set; }
}
