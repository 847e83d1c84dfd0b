using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

/// <summary>
/// Also marked IHubClientToHubMessage; the request and the response both carry int SaleFormatIds
/// arrays.
/// </summary>
[TypeScriptMessage]
public class GetSaleFormatsWithRecipeRequest: AbstractMessage, IHubClientToHubMessage
{
	public GetSaleFormatsWithRecipeRequest()
	{
        SaleFormatIds = [];
    }

    /// <summary>
    /// Gets or sets the value of SaleFormatIds.
    /// </summary>
    public int[] SaleFormatIds { get; set; }
}

[TypeScriptMessage]
public class GetSaleFormatsWithRecipeResponse : AbstractMessage
{
	public GetSaleFormatsWithRecipeResponse()
	{
		// Starts empty rather than null.
		SaleFormatIds = [];
	}
	
	/// <summary>
	/// Gets or sets the value of SaleFormatIds.
	/// </summary>
	public int[] SaleFormatIds { get; set; }
}
