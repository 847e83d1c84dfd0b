using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.KDS.Messages;

[TypeScriptMessage]
public class GetCustomerPreparationsRequest : AbstractMessage
{
	public GetCustomerPreparationsRequest()
	{
        // Starts false unless the caller sets it.
        IncludeServedOrders = false;
    }
	
	public bool IncludeServedOrders { get; set; }
}

[TypeScriptMessage]
public class GetCustomerPreparationsResponse : AbstractMessage
{
	public GetCustomerPreparationsResponse()
	{
		// Both lists start empty, so an unfilled response lists nothing.
		InProgress = [];
		Ready = [];
	}
	
	/// <summary>
	/// Gets or sets the value of InProgress.
	/// </summary>
	public CustomerPreparationDTO[] InProgress { get; set; }

	
	/// <summary>
	/// Gets or sets the value of Ready.
	/// </summary>
	public CustomerPreparationDTO[] Ready { get; set; }
}
