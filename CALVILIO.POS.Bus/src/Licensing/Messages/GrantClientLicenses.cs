using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Licensing.Messages;

/// <summary>
///     A request message that allows to get all the basic licenses if not restricted.
/// </summary>
[TypeScriptMessage]
public class GrantClientLicensesRequest : AbstractMessage
{
	public GrantClientLicensesRequest()
	{
        // Empty string until the client sets its machine id.
        MachineId = "";
    }

	/// <summary>
	///     Gets or sets the machine ide the client that sends the request is executing in.
	/// </summary>
	public string MachineId { get; set; }
}

/// <summary>
///     A response to {@link GrantClientLicensesRequest}.
/// </summary>
[TypeScriptMessage]
public class GrantClientLicensesResponse : AbstractMessage
{
	public GrantClientLicensesResponse()
	{
		// Starts empty rather than null.
		Licenses = [];
	}

	/// <summary>
	///     Gets or sets the value of Licenses.
	/// </summary>
	public GrantedLicenseDTO[] Licenses { get; set; }
}
