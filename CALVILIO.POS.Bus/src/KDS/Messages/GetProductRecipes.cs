/*
 * The request lists sale format ids and the response returns the matching recipe details; both
 * arrays start empty, and only the request implements IHubClientToHubMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class GetProductRecipesRequest: AbstractMessage, IHubClientToHubMessage
{
	public GetProductRecipesRequest()
	{
        SaleFormatIds = [];
    }

    /// <summary>
    /// Gets or sets the value of SaleFormatIds.
    /// </summary>
    public int[] SaleFormatIds { get; set; }
}

[TypeScriptMessage]
public class GetProductRecipesResponse : AbstractMessage
{
	public GetProductRecipesResponse()
	{
		Recipes = [];
	}

	/// <summary>
	/// Starts as an empty array, never null, on a new response.
	/// </summary>
	public RecipeDetailsDTO[] Recipes { get; set; }
}
