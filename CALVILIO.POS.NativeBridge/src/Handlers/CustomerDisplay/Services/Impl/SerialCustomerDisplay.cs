/*
 * Drives a customer display over a serial port. OpenPort opens the port with the given settings
 * and sends one setup block; Display then writes both lines, each padded to LineLength, as a
 * single block of code page 850 bytes. The last block sent is remembered so an identical repeat is
 * not written again. Dispose releases the port and clears the field, after which Display throws
 * until OpenPort runs again.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.CustomerDisplay.Services.Impl
{
    using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Infrastructure.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class SerialCustomerDisplay : ISerialCustomerDisplay, IDisposable
    {
        private readonly byte[] INITILIZE_DISPLAY = new byte[] { 27, 64 };

        private readonly byte[] SET_CODE_TABLE = new byte[] { 27, 116, 0 };

        private const byte CLEAR = 12;

        private System.IO.Ports.SerialPort? serialPort;

        /// <summary>
        /// Code page 850 is single-byte, so a 20-character line becomes 20 bytes.
        /// </summary>
        public int LineLength => 20;

        /// <summary>
        /// Starts empty so the first Display call is never skipped as a repeat.
        /// </summary>
        private byte[] lastSequence = new byte[0];

        public void OpenPort(SerialPortConfigurationDTO portConfig)
        {
            serialPort = new(portConfig.PortName, portConfig.BaudRate, portConfig.Parity, portConfig.DataBits, portConfig.StopBits)
            {
                Handshake = portConfig.Handshake,
                DtrEnable = true,
            };

            // Open throws if the port cannot be opened, and then no setup bytes are sent.
            serialPort.Open();

            // Mandamos información al panel para iniciarlo.
            var sequence = new List<byte>();
            sequence.AddRange(INITILIZE_DISPLAY);

            // El primer carácter hace clear del display
            sequence.Add(CLEAR);

            // Establecemos la tabla de códigos
            sequence.AddRange(SET_CODE_TABLE);
            // Init, clear and code table go out in that order in one write.
            serialPort.Write(sequence.ToArray(), 0, sequence.Count);
        }

        public void Display(string line1, string line2)
        {
            // Also covers the state after Dispose, where serialPort is null.
            if (serialPort?.IsOpen != true)
            {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_DISPLAY_HAS_NOT_BEEN_CONFIGURED));
            }

            var sequence = new List<byte>();

            // Preparamos la cadena para que tenga el tamaño exacto
            var finalLine1 = line1.PadToLength(LineLength);
            var finalLine2 = line2.PadToLength(LineLength);

            // Convertimos las líneas a una secuencia de bytes
            sequence.AddRange(Encoding.GetEncoding(850).GetBytes(finalLine1));
            sequence.AddRange(Encoding.GetEncoding(850).GetBytes(finalLine2));
            // Repeated calls with the same two lines write nothing, e.g. a total that has not
            // changed.
            if (lastSequence.SequenceEqual(sequence))
            {
                return;
            }

            // Stored before writing, so it records what was last sent.
            lastSequence = sequence.ToArray();

            serialPort.Write(lastSequence, 0, sequence.Count);
        }

        public void Dispose()
        {
            if (serialPort != null)
            {
                serialPort.Dispose();
                // Setting null makes a second Dispose do nothing and makes Display throw.
                serialPort = null;
            }
        }
    }
}
