/*
 * Carries a device's whole configuration in one TypeScript-marked message: customer display, scale
 * port, display profile, cash control and card processor settings as XML strings, installation and
 * machine types, fingerprints, admin HTTP settings and fiscal system data. The constructor gives
 * each member a default, so a fresh instance describes a POS type and Pos machine on a Hub
 * installation with every optional device off.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using System;
namespace CALVILIO.POS.Bus.Common.Messages {
	[TypeScriptMessage]
	public class GetDeviceConfigurationResponse : AbstractMessage {
		public GetDeviceConfigurationResponse() {
			CustomerDisplayConfiguration = new CustomerDisplayConfigurationDTO();
			ScalePortConfiguration = new SerialPortConfigurationDTO();
			UseCashControl = false;
			DisplayProfile = new CurrentActionDisplayProfileDTO();
			InstallationType = InstallationType.Hub;
			UseCardProcessor = false;
			// Both optional settings blocks are serialized XML strings that start empty rather
			// than null.
			XmlCashControlSettings = string.Empty;
			XmlCardProcessorSettings = string.Empty;
			Type = PosType.POS;
			EnableAttendanceModule = false;
			UseFingerprintReader = false;
			MachineType = MachineType.Pos;
			ApplicationName = "";
			UseScale = false;
			Fingerprints = [];
			FiscalSystem = FiscalSystem.None;
			// Nullable and starts null, so readers must handle a missing expiration date.
			FiscalSystemCertificateExpirationdate = null;
		}
		public CustomerDisplayConfigurationDTO CustomerDisplayConfiguration { get; set; }
		public bool UseCashControl { get; set; }
		public CurrentActionDisplayProfileDTO DisplayProfile { get; set; }
		public InstallationType InstallationType { get; set; }
		public bool UseCardProcessor { get; set; }
		public string XmlCashControlSettings { get; set; }
		public string XmlCardProcessorSettings { get; set; }
		public PosType Type { get; set; }
		public bool EnableAttendanceModule { get; set; }
		public bool UseFingerprintReader { get; set; }
		public MachineType MachineType { get; set; }
		public string ApplicationName { get; set; }
		public bool UseScale { get; set; }
		public SerialPortConfigurationDTO ScalePortConfiguration { get; set; }
		public UserFingerprintDTO[] Fingerprints { get; set; }
		/// <summary>
		/// Initialized inline rather than in the constructor, starting at port 0 without SSL.
		/// </summary>
		public int AdminHttpPort { get; set; } = 0;
		public bool AdminHttpUseSsl { get; set; } = false;
		/// <summary>
		/// The only member given no default anywhere, so it stays null until assigned.
		/// </summary>
		public string HubUrl { get; set; }
		public FiscalSystem FiscalSystem { get; set; }
		public DateTime? FiscalSystemCertificateExpirationdate { get; set; }
	}
}
