/*
 * Supplies the installation date and the current date used for licensing.
 */
namespace CALVILIO.POS.Licensing
{
	using System;
	
	public interface ILicensingDateProvider
	{
		DateTime GetInstallationDate();

		DateTime GetCurrentDate();
	}
}
