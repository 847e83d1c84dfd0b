/*
 * Request message carrying a text Filter, preset to an empty string by the constructor; its
 * attribute sets IsBlocking to true.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetIngredientsForRecipeByTextRequest : AbstractMessage
{
    public GetIngredientsForRecipeByTextRequest()
    {
        Filter = "";
    }
    
    public string Filter { get; set; }
}
