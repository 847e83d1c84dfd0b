namespace CALVILIO.POS.Licensing
{
	using System.Diagnostics.CodeAnalysis;
	
	public interface ILicenseSystemConfigurator
	{
		/// <summary>
		/// Configures the system license.
		/// </summary>
		/// <param name="container">Containes the license data.</param>
		void Configure(LicenseContainer container);
	}
}
