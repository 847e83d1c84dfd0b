namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

/// <summary>
/// Connects the current workplace with a warehouse device
/// </summary>
public class ConnectWarehouseDeviceRequest : AbstractMessage
{
}

/// <summary>
/// Connection result
/// </summary>
public class ConnectWarehouseDeviceResponse : AbstractMessage
{
	/// <summary>
	/// Creates an instace of <see cref="ConnectWarehouseDeviceResponse"/>
	/// </summary>
	public ConnectWarehouseDeviceResponse() =>
		Result = new WarehouseDeviceConnectionDTO();

	/// <summary>
	/// Connection result
	/// </summary>
	[TypeScriptMessage]
	public WarehouseDeviceConnectionDTO Result { get; set; }
}
