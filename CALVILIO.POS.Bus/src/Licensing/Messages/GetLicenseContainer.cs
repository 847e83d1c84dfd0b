using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Licensing.Messages;

/// <summary>
///     A message requesting for the {@link LicenseContainer} with the Licenses in the computer.
/// </summary>
[TypeScriptMessage]
public class GetLicenseContainerRequest : AbstractMessage
{
}

/// <summary>
///     Response from {@see GetLicenseContainerRequest}.
/// </summary>
[TypeScriptMessage]
public class GetLicenseContainerResponse : AbstractMessage
{
	public GetLicenseContainerResponse()
	{
		// Starts as an empty container: type None, no licenses and a null bundle expiry.
		Container = new LicenseContainerDTO();
	}

	/// <summary>
	///     Gets or sets the current licenses container.
	/// </summary>
	public LicenseContainerDTO Container { get; set; }
}
