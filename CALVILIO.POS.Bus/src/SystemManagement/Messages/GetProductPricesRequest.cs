/*
 * Request message holding two id arrays, FamilyIds and CategoryIds, both set to empty arrays by
 * the constructor instead of null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetProductPricesRequest : AbstractMessage
{
    public GetProductPricesRequest()
    {
        FamilyIds = [];
        CategoryIds = [];
    }

    public int[] FamilyIds { get; set; }
    public int[] CategoryIds { get; set; }
}
