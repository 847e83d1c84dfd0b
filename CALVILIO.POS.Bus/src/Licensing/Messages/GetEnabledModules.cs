using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Licensing.Messages;

public class GetEnabledModulesRequest : AbstractMessage
{
}

/// <summary>
/// Module names as plain strings; starts empty.
/// </summary>
public class GetEnabledModulesResponse : AbstractMessage
{
	public GetEnabledModulesResponse()
	{
		Modules = [];
	}

	/// <summary>
	/// Gets or sets the value of Modules.
	/// </summary>
	public string[] Modules { get; set; }
}
