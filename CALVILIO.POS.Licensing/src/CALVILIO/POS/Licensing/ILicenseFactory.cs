/*
 * Turns license XML into License objects, given the accepted machine IDs, the installation date
 * and the current date.
 */
namespace CALVILIO.POS.Licensing
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Collections.Generic;

	public interface ILicenseFactory
	{
		IEnumerable<License> CreateFrom(string xml, IEnumerable<string> validMachineIds, DateTime installationDate, DateTime currentDate);
	}
}
