namespace CALVILIO.POS.Licensing
{
	using System.Diagnostics.CodeAnalysis;
	
	/// <summary>
	/// Genera la machine id de Agora
	/// </summary>
	public interface IMachineIdGenerator
	{
		/// <summary>
		/// Genera el Machine ID actual de Agora. Retorna la ID en uso.
		/// </summary>
		string Generate();

		/// <summary>
		/// Recupera una lista de Machine IDs válidos sobe el dispositivo en uso. Algunos de estos
		/// pueden estar soportados, pero a criterio del fabricante (CALVILIO) no contienen la misma información
		/// que el ID que resulta del método <see cref="Generate()"/> pero pueden ser válidos por otras
		/// razones (incluyen los propiedades del hardware mucho más volátiles que las que contempla el
		/// machine ID principal, por lo que pueden no ser los mismos en el caso de reinicios o de
		/// actualizaciones en el firmware del dispositivo).
		/// En los productos en los que téngamos activos a clientes y se detecte que una machine ID
		/// ha cambiado (es decir, si el método <see cref="Generate()"/> retorna un ID incorrecto y el cliente
		/// tiene una licencia activa pero no existe con esa ID) tendremos que cambiar el algoritmo para que
		/// retorne una ID que contenga el mismo set de Windows Management Instrumentation (WMI).
		/// El WMI es un desarrollo de Microsoft, basado en la implementación CIM (Common Information Model) 
		/// de DMTF (Distributed Management Task Force).
		/// Los WMI que usamos para calcular esta Machine ID, se listan a continuación:
		/// - Win32_BIOS
		///   - Version
		///   - ReleaseDate
		///   - Manufacturer
		///   - SerialNumber
		///   - IdentificationCode
		///   - SMBIOSBIOSVersion
		/// - Win32_BaseBoard
		///   - Manufacturer
		///   - Name
		///   - Model
		///   - SerialNumber
		/// - Win32_Processor
		///   - UniqueId
		///   - ProcessorId
		///   - Name
		///   - Manufacturer
		/// - Win32_DiskDrive
		///   - Model
		///   - Manufacturer
		///   - Signature
		///   - TotalHeads
		/// - Win32_VideoController
		///   - Name
		/// - Win32_NetworkAdapter
		///   - MACAddress (adaptadores PCI de tipo 'Ethernet 802.3')
		///   
		/// Las listas de WMI pueden encontrarse en: https://msdn.microsoft.com/en-us/library/aa394597(v=vs.85).aspx
		/// </summary>
		/// <returns>La lista de Machine IDs, teniendo en cuenta una primera llamada al método <see cref="Generate()"/>.</returns>
		string[] GetAllValidMachineIDs();

		/// <summary>
		/// Se debe utilizar para que el NROU de clientes con licencia A/B sea siempre el mismo pero sin modificar
		/// la licencia en los clientes con licencia Lite.
		/// Se ha decidido crear este método para añadir una capa de abstracción y no mostrar el método
		/// directamente en la interfáz porque creemos que no es un método que se vaya a usar mucho y sólo en los
		/// sitios donde queremos calcular la firma vayamos a usar el fix que se usa en los clientes con licencia
		/// </summary>
		string GenerateForTicketBAI();
	}
}
