namespace CALVILIO.POS.Licensing.Impl
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Diagnostics.CodeAnalysis;
	using System.Management;
	using System.Runtime.InteropServices;
	using System.Security.Cryptography;
	using System.Text;
	using System.Threading;
	using log4net;
	using log4net.Repository.Hierarchy;
	using Microsoft.Win32;

	/// <summary>
	/// Genera un id a partir de una serie de propiedades del ordenador
	/// basado en código existente de Nanopos sobre la generación de un
	/// id sobre la máquina
	/// </summary>
	/// <remarks>
	/// Esta clase ha sido revisada en Enero de 2015 para afrontar la tarea 3368.
	/// Para aligerar el tiempo de activación del producto hemos trasladado la generación
	/// del machine id al inicio de la aplicación, para que haya dado tiempo a generarlo
	/// cuando el producto llege a la fase de activación.
	/// Se han añadido todos los registros WMI encontrados en versiones anteriores y que
	/// produzcan una id válida válida como candidatos al ID actual y como ids válidas que
	/// se comprueba al arrancar el producto.
	/// EN LA MISMA TAREA también se fija la id para ticketbai, de forma explícita y no
	/// accidental.
	/// </remarks>
	public class MachineIdGenerator : IMachineIdGenerator
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(MachineIdGenerator));
		private static readonly IDictionary<string, string> identifierCache = new Dictionary<string, string>();

		#region Fields.
		/// <summary>
		/// La identificación única de Ágora generada.
		/// </summary>
		private static string id;

		/// <summary>
		/// Lista de la identificaciones legacy de Ágora.
		/// </summary>
		private static string[] legacyIds;

		/// <summary>
		/// Un log con toda la información usada para generar la id.
		/// </summary>
		private static StringBuilder logBuilder;

		/// <summary>
		/// Indica si la id dentro de esta clase ya se ha generado o no.
		/// </summary>
		private static ManualResetEvent idGenerated;
		#endregion

		#region IMachineIdGenerator Members.
		/// <summary>
		/// Genera la id de la máquina que representa el ordenador en el que se encuentra el producto.
		/// </summary>
		/// <returns>La id de la máquina.</returns>
		public string Generate()
		{
			// Generate and GetAllValidMachineIDs block until the background worker sets the event;
			// they throw only if generation was never started.
			if (idGenerated == null)
			{
				throw new InvalidOperationException("La generación de machineId no ha sido iniciada. Es necesario llamar a BeginBackgroundGeneration antes de intentar consultar el machineId");
			}
			// If the background worker throws before Set, this wait never returns.
			idGenerated.WaitOne();
			return id;
		}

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
		public string[] GetAllValidMachineIDs()
		{
			if (idGenerated == null)
			{
				throw new InvalidOperationException("La generación de machineId no ha sido iniciada. Es necesario llamar a BeginBackgroundGeneration antes de intentar consultar el machineId");
			}
			idGenerated.WaitOne();
			// The current id always comes first, followed by the legacy ids in their fixed order.
			List<string> ids = new List<string>(new[] { id });
			ids.AddRange(legacyIds);
			return ids.ToArray();
		}

		/// <summary>
		/// Retorna la id a utilizar para verifactuWS y NROU
		/// En este caso la id no contiene guiones
		/// </summary>
		public string GenerateForTicketBAI()
		{
			// Only hyphens are removed, so this is the same 32 hex digits as Generate.
			return Generate().Replace("-", "");
		}
		#endregion


		/// <summary>
		/// Para test.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static void SetFakeMachineIdForTests()
		{
			id = Guid.NewGuid().ToString();
			legacyIds = new[] { id };
			idGenerated = new ManualResetEvent(true);
		}

		/// <summary>
		/// Inicia la generación de machineId.
		/// </summary>
		public static void BeginBackgroundGeneration()
		{
			// Generation runs once per process; later calls return without restarting it.
			if (idGenerated != null)
				return;

			idGenerated = new ManualResetEvent(false);
			ThreadPool.QueueUserWorkItem(_ =>
			{
				try
				{
					logger.Info("Iniciada generación de MachineID");
					logBuilder = new StringBuilder();
					logBuilder.AppendLine();
					id = GenerateMachineId();
					legacyIds = GenerateLegacyIds();
					// Set is called before the summary is logged, so waiting callers are released
					// without depending on logging.
					idGenerated.Set();
					logBuilder.AppendLine("\t********************");
					logBuilder.Append("\tMachineID: ").AppendLine(id);
					foreach(var legacyId in legacyIds)
						logBuilder.Append("\tLegacyID: ").AppendLine(legacyId);
					logBuilder.AppendLine("\t********************");
					logger.InfoFormat("Generado MachineID a partir de la siguiente información: {0}", logBuilder);
				}
				catch (ManagementException ex)
				{
					// This exception is thrown on a thread-pool thread, so no caller of Generate
					// sees it.
					throw new InvalidOperationException("No se ha podido generar el MachineId. Revise la configuración del servicio WMI (Windows Management Instrumentation) y compruebe que se está ejecutando correctamente.", ex);
				}
			});
		}

		/// <summary>
		/// Genera el machine ID. En caso de cualquier error relacionado con la lectura del
		/// WMI (problema habitual en PCs más antiguos o más modernos, pero en los que la hubiera un problema de instalación o levantamiento
		/// de alguno de los distintos servicios del WMI) lo reintentará una vez más por si se tratara de un
		/// problema puntual.
		/// </summary>
		private static string GenerateMachineId()
		{
			// cpuId and biosId have no fallback, while the other parts use the safe variants;
			// changing any part or separator changes every id and breaks existing activations.
			Func<string> attempt = () =>
			{
				return GetHash(
					"CPU >> " + cpuId()
					+ "\nBIOS >> " + biosId()
					+ "\nBASE >> " + safeBaseId()
					+ "\nDISK >> " + safeDiskId()
					+ "\nMAC >> " + safeMacId()
					);
			};

			try
			{
				return attempt();
			}
			catch (Exception ex)
			{
				logger.Warn("Error al generar MachineId. Se realizará un reintento.", ex);
				// The retry reuses identifierCache, so values already read are not queried again;
				// only the failing part is re-read.
				return attempt();
			}
		}


		private static string[] GenerateLegacyIds()
		{
			// Order and exact input strings must not change: each hash has to match ids that
			// stored licences were issued for.
			return new[]
			{
                // "algoritmo" v1.0 y v2.0
				GetHash(
					"CPU >> " + cpuId()
					+ "\nBIOS >> " + biosId()
					+ "\nBASE >> " + baseId()
					+ "\nDISK >> " + diskId()
					+ "\nVIDEO >> " + videoId()
					+ "\nMAC >> " + macId()
					),
				// "algoritmo" v1.13
				GetHash(
					"CPU >> " + cpuId()
					+ "\nBIOS >> " + biosId()
					+ "\nBASE >> " + safeBaseId()
					+ "\nDISK >> " + signatureAndTotalHeadsSafeDiskId()
					+ "\nMAC >> " + macId()
                ),
                // "algoritmo" v1.9 y v1.10
                GetHash(
					"CPU >> " + cpuId()
					+ "\nBIOS >> " + biosId()
					+ "\nBASE >> " + safeBaseId()
					+ "\nDISK >> " + safeDiskId()
					+ "\nMAC >> " + macId()
				)
			};
		}

		/// <summary>
		/// Calcula el hash del string.
		/// </summary>
		/// <param name="s">El string a hashear.</param>
		/// <returns>El hash del string.</returns>
		private static string GetHash(string s)
		{
			// ASCII encoding turns non-ASCII WMI text into '?', which is part of the stable input
			// and must be kept.
			using (MD5 md5 = MD5.Create())
			{
				var sBytes = Encoding.ASCII.GetBytes(s);
				return GetHexString(md5.ComputeHash(sBytes));
			}
		}

		/// <summary>
		/// Returns a string representation for a given byte array.
		/// </summary>
		/// <param name="bt">Byte array</param>
		/// <returns>A hex string.</returns>
		private static string GetHexString(byte[] bt)
		{
			string s = string.Empty;
			for (int i = 0; i < bt.Length; i++)
			{
				byte b = bt[i];
				int n, n1, n2;
				n = (int)b;
				n1 = n & 15;
				n2 = (n >> 4) & 15;
				if (n2 > 9)
					s += ((char)(n2 - 10 + (int)'A')).ToString();
				else
					s += n2.ToString();
				if (n1 > 9)
					s += ((char)(n1 - 10 + (int)'A')).ToString();
				else
					s += n1.ToString();
				// A hyphen goes after every second byte except the last, e.g. 16 bytes give 8
				// groups of 4 hex digits: "0A1B-2C3D-...".
				if ((i + 1) != bt.Length && (i + 1) % 2 == 0)
					s += "-";
			}
			return s;
		}

		private static string safeMacId()
		{
			const string regKey = "dmac";
			// Nothing ever stores "dmac" in the cache, so this check never hits; the registry
			// value is read on each call.
			if (identifierCache.ContainsKey(regKey)) return identifierCache[regKey];
			var idFromWinMgmt = macId();
            // The registry DMAC is used only when no PCI Ethernet MAC is found.
            if (!string.IsNullOrEmpty(idFromWinMgmt))
                return idFromWinMgmt;

			// The 64-bit registry view is opened, so a 32-bit process reads the same key as a
			// 64-bit one.
			using (var regKeyHandle = Registry64.Open(RegistryHive.LocalMachine, $"Software\\CALVILIO Microelectronics\\Agora", Registry64.RegSAM.Read))
			{
				var ex = new InvalidOperationException("No se puede obtener el valor de DMAC. Compruebe que Ágora está instalado correctamente.", null);

				if (regKeyHandle == null)
					throw ex;

				var dmac = regKeyHandle.GetStringValue(regKey);
				if (string.IsNullOrEmpty(dmac))
					throw ex;

				logBuilder.AppendFormat("\tDMAC: {0}\r\n", dmac);
                return dmac;
			}
		}

        private static string safeBaseId()
        {
            return identifier("Win32_BaseBoard", "SerialNumber");
        }
        private static string signatureAndTotalHeadsSafeDiskId()
        {
            return
                identifier("Win32_DiskDrive", "Signature") +
                identifier("Win32_DiskDrive", "TotalHeads");
        }
		private static string safeDiskId()
		{
			return identifier("Win32_DiskDrive", "TotalHeads");
		}

		private static string identifier(string wmiClass, string wmiProperty)
		{
			var cacheKey = string.Format("{0}.{1}", wmiClass, wmiProperty);
			// The cache is static and has no lock; values are computed once per process and reused
			// by every id variant.
			if (identifierCache.ContainsKey(cacheKey)) return identifierCache[cacheKey];
			
			var result = "";
			var moc = IsWindows ? new ManagementClass(wmiClass).GetInstances() : null;
			if (!IsWindows)
				result = UnixIdentifier(wmiClass, wmiProperty);
			else
			foreach (ManagementObject mo in moc)
			{
				// Only the first instance that has a readable property is used; a null property
				// throws, is swallowed, and the next instance is tried.
				if (result == "")
				{
					try
					{
						result = mo[wmiProperty].ToString();
						break;
					}
					catch
					{
					}
				}
			}

			// Returns "" when there are no instances or none can be read, and that empty string is
			// hashed and cached.
			logBuilder.AppendFormat("\tIdentifier for: {0}.{1}: {2}\r\n", wmiClass, wmiProperty, result);
			identifierCache[cacheKey] = result;
			return result;
		}

		private static string cpuId()
		{
			//Uses first CPU identifier available in order of preference
			//Don't get all identifiers, as it is very time consuming
			var retVal = identifier("Win32_Processor", "UniqueId");
			
			if (retVal == "") //If no UniqueID, use ProcessorID
			{
				retVal = identifier("Win32_Processor", "ProcessorId");
				if (retVal == "") //If no ProcessorId, use Name
				{
					retVal = identifier("Win32_Processor", "Name");
					if (retVal == "") //If no Name, use Manufacturer
					{
						retVal = identifier("Win32_Processor", "Manufacturer");
					}
				}
			}
			return retVal; //If all else fails, return blank
		}

		private static string biosId()
		{
			return identifier("Win32_BIOS", "Manufacturer")
				   + identifier("Win32_BIOS", "SMBIOSBIOSVersion")
				   + identifier("Win32_BIOS", "IdentificationCode")
				   + identifier("Win32_BIOS", "SerialNumber")
				   + identifier("Win32_BIOS", "ReleaseDate")
				   + identifier("Win32_BIOS", "Version");
		}

		private static string diskId()
		{
			return identifier("Win32_DiskDrive", "Model")
				   + identifier("Win32_DiskDrive", "Manufacturer")
				   + identifier("Win32_DiskDrive", "Signature")
				   + identifier("Win32_DiskDrive", "TotalHeads");
		}

		private static string baseId()
		{
			return identifier("Win32_BaseBoard", "Model")
				   + identifier("Win32_BaseBoard", "Manufacturer")
				   + identifier("Win32_BaseBoard", "Name")
				   + identifier("Win32_BaseBoard", "SerialNumber");
		}

		private static string videoId()
		{
			return identifier("Win32_VideoController", "Name");
		}

		private static string macId()
		{
		    const string regKey = "macId";
            if (identifierCache.ContainsKey(regKey)) return identifierCache[regKey];
            // First get the unique subset of mac addresses of PCI (and not USB) ethernet 802.3 network adapters
            var query = new ObjectQuery(@"
				select MACAddress 
				from Win32_NetworkAdapter 
				where AdapterType = 'Ethernet 802.3' and PNPDeviceID like 'PCI%'");
			var macs = new Dictionary<string, string>();
			foreach (var macAddress in IsWindows ? WmiMacAddresses(query) : UnixMacAddresses())
			{
			    if (macAddress != string.Empty && !macs.ContainsKey(macAddress))
			    {
			        macs.Add(macAddress, macAddress);
			    }
			}

			// Then sort them and make a list joined with commas
			var orderedMacs = new List<string>(macs.Keys);
			// Sorting makes the joined string independent of WMI enumeration order, e.g. "00-...,
			// 0A-...".
			orderedMacs.Sort();
			var result = String.Join(", ", orderedMacs.ToArray());
			logBuilder.AppendFormat("\tMAC Addresses: {0}\r\n", result);
            identifierCache[regKey] = result;
			return result;
		}

		static IEnumerable<string> WmiMacAddresses(ObjectQuery qry)
		{
			ManagementObjectSearcher searcher = new ManagementObjectSearcher(qry);
			foreach (ManagementObject item in searcher.Get())
				yield return item["MACAddress"].ToString();
		}

		// WMI is Windows only: elsewhere (Mono on Linux) the same hardware facts are read from
		// the kernel's DMI files, /proc/cpuinfo and the network interfaces. A fact that cannot be
		// read (some DMI files are root-only) counts as empty, as an absent WMI value does.
		static bool IsWindows
		{
			get { return Environment.OSVersion.Platform != PlatformID.Unix && Environment.OSVersion.Platform != PlatformID.MacOSX; }
		}

		static string UnixIdentifier(string wmiClass, string wmiProperty)
		{
			switch (wmiClass + "." + wmiProperty)
			{
				case "Win32_BaseBoard.SerialNumber": return ReadUnixFile("/sys/class/dmi/id/board_serial");
				case "Win32_BaseBoard.Manufacturer": return ReadUnixFile("/sys/class/dmi/id/board_vendor");
				case "Win32_BaseBoard.Name": return ReadUnixFile("/sys/class/dmi/id/board_name");
				case "Win32_BIOS.Manufacturer": return ReadUnixFile("/sys/class/dmi/id/bios_vendor");
				case "Win32_BIOS.SMBIOSBIOSVersion":
				case "Win32_BIOS.Version": return ReadUnixFile("/sys/class/dmi/id/bios_version");
				case "Win32_BIOS.SerialNumber": return ReadUnixFile("/sys/class/dmi/id/product_serial");
				case "Win32_BIOS.ReleaseDate": return ReadUnixFile("/sys/class/dmi/id/bios_date");
				case "Win32_Processor.Name": return CpuInfo("model name");
				case "Win32_Processor.Manufacturer": return CpuInfo("vendor_id");
				case "Win32_DiskDrive.Model": return FirstDiskInfo("model");
				case "Win32_DiskDrive.Manufacturer": return FirstDiskInfo("vendor");
				default: return "";
			}
		}

		static string ReadUnixFile(string path)
		{
			try
			{
				return global::System.IO.File.Exists(path) ? global::System.IO.File.ReadAllText(path).Trim() : "";
			}
			catch (Exception)
			{
				return "";
			}
		}

		static string CpuInfo(string field)
		{
			var line = ReadUnixFile("/proc/cpuinfo").Split('\n')
				.FirstOrDefault(x => x.StartsWith(field, StringComparison.Ordinal) && x.Contains(":"));
			return line == null ? "" : line.Substring(line.IndexOf(':') + 1).Trim();
		}

		static string FirstDiskInfo(string file)
		{
			const string blockDevices = "/sys/block";
			if (!global::System.IO.Directory.Exists(blockDevices))
				return "";
			var disk = global::System.IO.Directory.GetDirectories(blockDevices)
				.OrderBy(x => x, StringComparer.Ordinal)
				.FirstOrDefault(x => global::System.IO.File.Exists(global::System.IO.Path.Combine(x, "device", file)));
			return disk == null ? "" : ReadUnixFile(global::System.IO.Path.Combine(disk, "device", file));
		}

		static IEnumerable<string> UnixMacAddresses()
		{
			// Same format as WMI's MACAddress: upper-case hex pairs joined by ':'.
			return global::System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
				.Where(x => x.NetworkInterfaceType == global::System.Net.NetworkInformation.NetworkInterfaceType.Ethernet)
				.Select(x => string.Join(":", x.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")).ToArray()));
		}

		/// <summary>
		/// Acceso a la vista de 64 bits del registro de Windows.
		/// </summary>
		public class Registry64
		{
			/// <summary>
			/// This value is used only by OpenOrCreate; Open adds WOW64_64Key to whatever access it
			/// is given.
			/// </summary>
			private const RegSAM SAM_DESIRED = RegSAM.WOW64_64Key | RegSAM.AllAccess;

			[DllImport("advapi32.dll", EntryPoint = "RegCloseKey", CharSet = CharSet.Auto)]
			private static extern int RegCloseKey(IntPtr hKey);

			[DllImport("advapi32.dll", EntryPoint = "RegCreateKeyEx", CharSet = CharSet.Auto, SetLastError = true)]
			private static extern int RegCreateKeyEx(IntPtr hKey, string lpSubKey, int Reserved, string lpClass, RegOption dwOptions, RegSAM samDesired, IntPtr lpSecurityAttributes, out IntPtr phkResult, out RegResult lpdwDisposition);

			[DllImport("advapi32.dll", EntryPoint = "RegOpenKeyEx", CharSet = CharSet.Auto, SetLastError = true)]
			private static extern int RegOpenKeyEx(IntPtr hKey, string lpSubKey, RegOption dwOptions, RegSAM samDesired, out IntPtr phkResult);

			[DllImport("advapi32.dll", EntryPoint = "RegSetValueEx", SetLastError = true)]
			private static extern int RegSetValueEx(IntPtr hKey, [MarshalAs(UnmanagedType.LPStr)] string lpValueName, int reserved, RegistryValueKind dwType, IntPtr lpData, int cbData);

			[DllImport("advapi32.dll", EntryPoint = "RegQueryValueExW", CharSet = CharSet.Unicode, SetLastError = true)]
			private static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int lpReserved, out uint lpType, StringBuilder lpData, ref uint lpcbData);

			private static void CheckResult(int result, string message)
			{
				if (result != 0)
				{
					// Non-zero Win32 codes are shown as 8-digit hex, e.g. 5 gives 0x00000005.
					throw new InvalidOperationException(string.Format("{0}. Código de Error: 0x{1:X8}", message, result));
				}
			}

			public static RegistryKey OpenOrCreate(RegistryHive hive, string path)
			{
				IntPtr hKey;
				RegResult disposition;
				CheckResult(
					RegCreateKeyEx(new IntPtr((int)hive), path, 0, null, RegOption.NonVolatile, SAM_DESIRED, IntPtr.Zero, out hKey, out disposition),
					string.Format("No se puede abrir la clave {0}", path));
				return new RegistryKey(hKey);
			}

			public static RegistryKey Open(RegistryHive hive, string path, RegSAM sam = RegSAM.AllAccess)
			{
				IntPtr hKey;
				CheckResult(
					RegOpenKeyEx(new IntPtr((int)hive), path, RegOption.NonVolatile, sam | RegSAM.WOW64_64Key, out hKey),
					string.Format("No se puede abrir la clave {0}", path));
				return new RegistryKey(hKey);
			}

			public class RegistryKey : IDisposable
			{
				private readonly IntPtr hKey;

				public RegistryKey(IntPtr hKey)
				{
					if (hKey == IntPtr.Zero)
					{
						throw new ArgumentException("No se puede crear una clave de registro si un handle válido");
					}
					this.hKey = hKey;
				}

				public void Dispose()
				{
					if (this.hKey != IntPtr.Zero)
					{
						RegCloseKey(this.hKey);
					}
				}

				public string GetStringValue(string name)
				{
					// size is in bytes while the buffer holds 1024 chars, so the API writes at
					// most half the buffer.
					uint size = 1024;
					var buffer = new StringBuilder(1024);
					uint type;
					var result = RegQueryValueEx(this.hKey, name, 0, out type, buffer, ref size);
					// A missing value returns null instead of throwing; other failures throw
					// through CheckResult.
					if (result == 2) // ERROR_FILE_NOT_FOUND
					{
						return null;
					}
					CheckResult(result, string.Format("No se ha podido leer el valor {0}", name));
					return buffer.ToString();
				}

				public void SetStringValue(string name, string value)
				{
					// The length counts the terminating null of the ANSI string, e.g. "abc" gives
					// 4.
					var size = value.Length + 1;
					var data = Marshal.StringToHGlobalAnsi(value);
					try
					{
						CheckResult(
							RegSetValueEx(this.hKey, name, 0, RegistryValueKind.String, data, size),
							string.Format("No se ha podido establecer el valor {0}", name));
					}
					finally
					{
						Marshal.FreeHGlobal(data);
					}
				}

				public void SetValue(string name, int value)
				{
					// Pinning the boxed int keeps its address fixed while the native call reads
					// it.
					var handle = GCHandle.Alloc(value, GCHandleType.Pinned);
					try
					{
						CheckResult(
							RegSetValueEx(this.hKey, name, 0, RegistryValueKind.DWord, handle.AddrOfPinnedObject(), Marshal.SizeOf(typeof(int))),
							string.Format("No se ha podido establecer el valor {0}", name));
					}
					finally
					{
						handle.Free();
					}
				}
			}

			[Flags]
			private enum RegOption
			{
				NonVolatile = 0x0,
				Volatile = 0x1,
				CreateLink = 0x2,
				BackupRestore = 0x4,
				OpenLink = 0x8
			}

			private enum RegResult
			{
				CreatedNewKey = 0x1,
				OpenedExistingKey = 0x2
			}

			[Flags]
			public enum RegSAM
			{
				QueryValue = 0x0001,
				SetValue = 0x0002,
				CreateSubKey = 0x0004,
				EnumerateSubKeys = 0x0008,
				Notify = 0x0010,
				CreateLink = 0x0020,
				WOW64_32Key = 0x0200,
				WOW64_64Key = 0x0100,
				WOW64_Res = 0x0300,
				Read = 0x00020019,
				Write = 0x00020006,
				Execute = 0x00020019,
				AllAccess = 0x000F003F
			}
		}
	}
}
