namespace CALVILIO.POS.Licensing
{
	/// <summary>
	/// Realiza la revalidación de licencias lite que no se hayan registrado correctamente
	/// </summary>
	public interface INanoposLicenseValidator
	{
		/// <summary>
		/// Realiza la revalidación de licencias lite que no se hayan registrado correctamente
		/// </summary>
		void Validate();
	}
}
