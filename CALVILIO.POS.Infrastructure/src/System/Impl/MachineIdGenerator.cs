/*
 * Derives a hardware-based machine identifier by hashing WMI property values with MD5, computed
 * once per process on a thread-pool worker. BeginBackgroundGeneration must run first: it creates
 * the event that Generate and GetAllValidMachineIDs wait on, and the worker stores the current id
 * and two legacy ids in static fields before setting it. identifier and macId read WMI and cache
 * each value in a static dictionary, so every id variant and the retry reuse the same reads. Each
 * read also appends to a shared log builder, which the worker logs once generation ends.
 */
namespace CALVILIO.POS.Infrastructure.System.Impl
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq;
	using global::System.Management;
	using global::System.Security.Cryptography;
	using global::System.Text;
	using global::System.Threading;
	using log4net;

	public class MachineIdGenerator : IMachineIdGenerator
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(MachineIdGenerator));
		/// <summary>
		/// Keys are "Class.Property" or "macId"; values live for the whole process, have no lock,
		/// and are shared by every hash input.
		/// </summary>
		private static readonly IDictionary<string, string> identifierCache = new Dictionary<string, string>();
		private static string id;
		private static string[] legacyIds;
		private static StringBuilder logBuilder;
		/// <summary>
		/// Null until BeginBackgroundGeneration runs; once set it stays set, so later waits return
		/// at once.
		/// </summary>
		private static ManualResetEvent idGenerated;

		public string Generate()
		{
			if (idGenerated == null)
				throw new InvalidOperationException("La generación de machineId no ha sido iniciada. Es necesario llamar a BeginBackgroundGeneration antes de intentar consultar el machineId");

			// Blocks until the worker has stored the id and legacy ids, or has given up after a
			// failure.
			idGenerated.WaitOne();
			return id;
		}

		public string[] GetAllValidMachineIDs()
		{
			if (idGenerated == null)
				throw new InvalidOperationException("La generación de machineId no ha sido iniciada. Es necesario llamar a BeginBackgroundGeneration antes de intentar consultar el machineId");

			idGenerated.WaitOne();
			// The current id comes first, then the legacy ids in their fixed order; after a failed
			// generation id can be null and legacyIds empty.
			List<string> ids = new List<string> { id };
			ids.AddRange(legacyIds);
			return ids.ToArray();
		}

		public static void BeginBackgroundGeneration()
		{
			// Only the first call starts a worker; later calls return without restarting it.
			if (idGenerated != null)
				return;

			idGenerated = new ManualResetEvent(false);
			ThreadPool.QueueUserWorkItem(x => {
				logger.Info("Iniciada generación de MachineID");
				// Created before any identifier call, since identifier and macId append to it.
				logBuilder = new StringBuilder();
				logBuilder.AppendLine();
				try
				{
					id = GenerateMachineId();
					legacyIds = GenerateLegacyIds();
				}
				catch (Exception ex)
				{
					logger.Error("Error al generar MachineId.", ex);
					// A failure in either step leaves legacyIds as an empty array rather than
					// null, so the logging loop below and GetAllValidMachineIDs can enumerate it.
					if (legacyIds == null)
						legacyIds = new string[0];
				}
				finally
				{
					// Set runs in finally, so waiting callers are released even after a failure,
					// and before the summary is logged.
					idGenerated.Set();
				}
				logBuilder.AppendLine("\t********************");
				logBuilder.Append("\tMachineID: ").AppendLine(id);
				foreach(string lid in legacyIds)
					logBuilder.Append("\tLegacyID: ").AppendLine(lid);

				logBuilder.AppendLine("\t********************");
				logger.InfoFormat("Generado MachineID a partir de la siguiente información: {0}", logBuilder);
			});
		}

		private static string GenerateMachineId()
		{
			// The parts are joined with fixed labels and newlines; changing any part, label or
			// separator changes the resulting id.
			Func<string> action = () => {
				return GetHash("CPU >> " + cpuId() +
							   "\nBIOS >> " + biosId() +
							   "\nBASE >> " + safeBaseId() +
							   "\nDISK >> " + safeDiskId() +
							   "\nMAC >> " + macId());
			};
			try
			{
				return action();
			}
			catch (Exception ex)
			{
				logger.Warn("Error al generar MachineId. Se realizará un reintento.", ex);
				// The retry reuses identifierCache, so only values not yet read are queried again.
				return action();
			}
		}

		private static string[] GenerateLegacyIds()
		{
			// The first variant uses the full board, disk and video values, the second the board
			// serial and disk signature plus heads; GetAllValidMachineIDs returns them in this
			// order.
			return new string[]{
				GetHash("CPU >> " + cpuId() +
										"\nBIOS >> " + biosId() +
										"\nBASE >> " + baseId() +
										"\nDISK >> " + diskId() +
										"\nVIDEO >> " + videoId() +
										"\nMAC >> " + macId()),
				GetHash("CPU >> " + cpuId() +
										"\nBIOS >> " + biosId() +
										"\nBASE >> " + safeBaseId() +
										"\nDISK >> " + signatureAndTotalHeadsSafeDiskId() +
										"\nMAC >> " + macId())
			};
		}

		private static string GetHash(string s)
		{
			// Non-ASCII characters become '?' in the bytes that are hashed.
			MD5 sec = new MD5CryptoServiceProvider();
			ASCIIEncoding enc = new ASCIIEncoding();
			byte[] bt = enc.GetBytes(s);
			return GetHexString(sec.ComputeHash(bt));
		}

		private static string GetHexString(byte[] bt)
		{
			string s = string.Empty;
			for (int i = 0; i < bt.Length; i++)
			{
				byte b = bt[i];
				int n, n1, n2;
				n = (int)b;
				n1 = n & 15;
				// n1 is the low nibble and n2 the high one; the high one is written first, e.g.
				// 0xAB gives "AB".
				n2 = (n >> 4) & 15;
				if (n2 > 9)
					s += ((char)(n2 - 10 + (int)'A')).ToString();
				else
					s += n2.ToString();

				if (n1 > 9)
					s += ((char)(n1 - 10 + (int)'A')).ToString();
				else
					s += n1.ToString();

				// A hyphen follows every second byte except the last: the 16 MD5 bytes give 8
				// groups of 4 hex digits, e.g. "0A1B-2C3D-...".
				if ((i + 1) != bt.Length && (i + 1) % 2 == 0) s += "-";
			}
			return s;
		}

		#region GeneracionInternaMachineId

		// Return a hardware identifier
		static string safeBaseId()
		{
			return identifier("Win32_BaseBoard", "SerialNumber");
		}

		static string signatureAndTotalHeadsSafeDiskId()
		{
			return identifier("Win32_DiskDrive", "Signature") + identifier("Win32_DiskDrive", "TotalHeads");
		}

		static string safeDiskId()
		{
			return identifier("Win32_DiskDrive", "TotalHeads");
		}

		static string identifier(string wmiClass, string wmiProperty)
		{
			string key = string.Format("{0}.{1}", wmiClass, wmiProperty);
			if (identifierCache.ContainsKey(key))
				return identifierCache[key];

			string result = "";
			ManagementClass mc = new ManagementClass(wmiClass);
			ManagementObjectCollection moc = mc.GetInstances();
			foreach (ManagementObject mo in moc)
			{
				// Only the first instance whose property can be read is used; a null property
				// throws, is swallowed, and the next instance is tried.
				if (result == "")
				{
					// Only get the first one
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
			// With no readable instance the result is "", which is cached and hashed like any
			// other value.
			logBuilder.AppendFormat("\tIdentifier for: {0}.{1}: {2}\r\n", wmiClass, wmiProperty, result);
			identifierCache[key] = result;
			return result;
		}

		static string cpuId()
		{
			//Uses first CPU identifier available in order of preference
			//Don't get all identifiers, as it is very time consuming
			string retVal = identifier("Win32_Processor", "UniqueId");
			// Each fallback is tried only when the previous value is empty; if all four are empty
			// the CPU part is "".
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
			return retVal;
		}

		static string biosId()
		{
			// The values are concatenated without separators.
			return identifier("Win32_BIOS", "Manufacturer")
			+ identifier("Win32_BIOS", "SMBIOSBIOSVersion")
			+ identifier("Win32_BIOS", "IdentificationCode")
			+ identifier("Win32_BIOS", "SerialNumber")
			+ identifier("Win32_BIOS", "ReleaseDate")
			+ identifier("Win32_BIOS", "Version");
		}

		static string diskId()
		{
			return identifier("Win32_DiskDrive", "Model")
			+ identifier("Win32_DiskDrive", "Manufacturer")
			+ identifier("Win32_DiskDrive", "Signature")
			+ identifier("Win32_DiskDrive", "TotalHeads");
		}

		static string baseId()
		{
			return identifier("Win32_BaseBoard", "Model")
			+ identifier("Win32_BaseBoard", "Manufacturer")
			+ identifier("Win32_BaseBoard", "Name")
			+ identifier("Win32_BaseBoard", "SerialNumber");
		}

		static string videoId()
		{
			return identifier("Win32_VideoController", "Name");
		}

		static string macId()
		{
			const string cacheKey = "macId";
			const string qry = @"
				select MACAddress 
				from Win32_NetworkAdapter 
				where AdapterType = 'Ethernet 802.3' and PNPDeviceID like 'PCI%'";


			if (identifierCache.ContainsKey(cacheKey))
				return identifierCache[cacheKey];

			ManagementObjectSearcher searcher = new ManagementObjectSearcher(new ObjectQuery(qry));
			Dictionary<string, string> macDictionary = new Dictionary<string, string>();
			foreach (ManagementObject item in searcher.Get())
			{
				string macAddress = item["MACAddress"].ToString();
				// Empty and duplicate addresses are skipped.
				if (macAddress != string.Empty && !macDictionary.ContainsKey(macAddress))
					macDictionary.Add(macAddress, macAddress);
			}

			var sortedKeys = new List<string>(macDictionary.Keys);
			// Sorting makes the joined string independent of WMI enumeration order; two adapters
			// give "00-..., 0A-...".
			sortedKeys.Sort();
			var macs = string.Join(", ", sortedKeys.ToArray());
			logBuilder.AppendFormat("\tMAC Addresses: {0}\r\n", macs);
			identifierCache[cacheKey] = macs;
			return macs;
		}
		#endregion GeneracionInternaMachineId
	}
}
