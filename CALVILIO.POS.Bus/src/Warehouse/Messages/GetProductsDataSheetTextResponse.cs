/*
 * Bus response mapping int keys to strings in a Dictionary that the constructor creates empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;


using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;


public class GetProductsDataSheetTextResponse : AbstractMessage
{
    public GetProductsDataSheetTextResponse()
    {
        this.Texts = new Dictionary<int, string>();
    }

    public IDictionary<int, string> Texts { get; set; }
}
