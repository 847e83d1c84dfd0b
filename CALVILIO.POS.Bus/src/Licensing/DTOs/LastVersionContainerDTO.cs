namespace CALVILIO.POS.Bus.Licensing.DTOs;

/// <summary>
/// Wraps one version string, empty until set.
/// </summary>
public class LastVersionContainerDTO
{
	public LastVersionContainerDTO()
	{
		LastVersion = string.Empty;
	}
	/// <summary>
	/// Gets or sets the value of LastVersion.
	/// </summary>
	public string LastVersion { get; set; }
}
