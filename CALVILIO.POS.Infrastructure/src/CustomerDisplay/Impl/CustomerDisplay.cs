/*
 * Drives a two-line, 20-character customer display over a serial port. Initialize stores the
 * configuration, opens the port, sends an init sequence of reset, clear byte and code-table bytes,
 * then blanks both lines. Display pads each line and writes it in code page 850. For display types
 * other than Serie, no port is opened and Display returns after its configuration check. Calling
 * Display before Initialize throws InvalidOperationException.
 */
namespace CALVILIO.POS.Infrastructure.CustomerDisplay.Impl {
	using System;
	using global::System.IO.Ports;
	using global::System.Collections.Generic;
	using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
	using global::System.Text;
	using CALVILIO.POS.Infrastructure.Extensions;
	using CALVILIO.POS.Common.Localization;

	public class CustomerDisplay : ICustomerDisplay, IDisposable {
		private SerialPort serialPort;
		private CustomerDisplayConfigurationDTO configuration;

		private readonly byte[] INITILIZE_DISPLAY = new byte[] { 0x1B, 0x40 };
		private readonly byte[] SET_CODE_TABLE = new byte[] { 0x1B, 0x74, 0x0 };

		public int LineLength {
			get { return 20; }
		}

		private const byte CLEAR = 0x0C;
		public void Clear() {
			// Clearing writes two blank padded lines rather than sending the CLEAR byte.
			this.Display("", "");
		}

		public void Initialize(CustomerDisplayConfigurationDTO configuration) {
			this.configuration = configuration;
			this.OpenPort();
			this.Clear();
		}

		private void OpenPort() {
			if(this.configuration.DisplayType != CALVILIO.POS.Common.Display.CustomerDisplayType.Serie)
				return;

			var portConfig = this.configuration.PortConfig;
			this.serialPort = new SerialPort(portConfig.PortName, portConfig.BaudRate, portConfig.Parity, portConfig.DataBits, portConfig.StopBits) {
				Handshake = portConfig.Handshake,
				DtrEnable = true
			};

			this.serialPort.Open();

			var displayConfigBytes = new List<byte>();
			displayConfigBytes.AddRange(INITILIZE_DISPLAY);
			displayConfigBytes.Add(CLEAR);
			displayConfigBytes.AddRange(SET_CODE_TABLE);

			this.serialPort.Write(displayConfigBytes.ToArray(), 0, displayConfigBytes.Count);
		}

		public void Display(string line1, string line2) {
			if(this.configuration == null)
				throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_DISPLAY_HAS_NOT_BEEN_CONFIGURED));

			if(this.configuration.DisplayType != CALVILIO.POS.Common.Display.CustomerDisplayType.Serie)
				return;

			var lineBytes = new List<byte>();
			var line1_padded = line1.PadToLength(this.LineLength);
			var line2_padded = line2.PadToLength(this.LineLength);
			// Code page 850 uses one byte per character, so a 20-character line becomes 20 bytes.
			lineBytes.AddRange(Encoding.GetEncoding(850).GetBytes(line1_padded));
			lineBytes.AddRange(Encoding.GetEncoding(850).GetBytes(line2_padded));

			this.serialPort.Write(lineBytes.ToArray(), 0, lineBytes.Count);
		}

		public void Dispose() {
			// The field is set to null after disposal, so further Dispose calls do nothing.
			if(this.serialPort != null) {
				this.serialPort.Dispose();
				this.serialPort = null;
			}
		}
	}
}
