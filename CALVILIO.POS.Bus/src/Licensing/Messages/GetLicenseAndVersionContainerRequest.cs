namespace CALVILIO.POS.Bus.Licensing.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Common;

/// <summary>
/// Return the LicenseAndVersionContainerDTO
/// </summary>
[TypeScriptMessage]
public class GetLicenseAndVersionContainerRequest : AbstractMessage { }

/// <summary>
/// Response for <see cref="GetLicenseAndVersionContainerRequest"/>
/// </summary>
[TypeScriptMessage]
public class GetLicenseAndVersionContainerResponse : AbstractMessage
{
    /// <summary>
    /// Constructs the response
    /// </summary>
    public GetLicenseAndVersionContainerResponse()
    {
        // The container is created with its license and version parts already built, so an
        // unfilled response never yields null for them.
        Container = new LicenseAndVersionContainerDTO();
    }

    /// <summary>
    /// The LicenseAndVersionContainerDTO
    /// </summary>
    [TypeScriptMessage]
    public LicenseAndVersionContainerDTO Container { get; set; }
}
