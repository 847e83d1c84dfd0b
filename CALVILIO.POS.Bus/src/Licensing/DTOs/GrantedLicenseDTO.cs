/*
 * Pairs a module name with a flag telling whether that module was granted.
 */
namespace CALVILIO.POS.Bus.Licensing.DTOs;

public class GrantedLicenseDTO
{
	public GrantedLicenseDTO()
	{
        ModuleName = "";
        Granted = false;
    }

	public string ModuleName { get; set; }

	public bool Granted { get; set; }
}
