/*
 * Holds the six settings used to open a serial port and gives them value equality. Equals compares
 * all six, and GetHashCode mixes the same six fields, so equal configurations always hash alike.
 */
using System;
using System.IO.Ports;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    /// Settings of the serial port of a device (scale, customer display). A new configuration has
    /// no port name, 9600 baud, 8 data bits, no parity, one stop bit and no handshake. Two
    /// configurations are equal when all six settings are.
    /// </summary>
    public class SerialPortConfiguration : IEquatable<SerialPortConfiguration>
    {
        public SerialPortConfiguration()
            : this(string.Empty, 9600, Parity.None, 8, StopBits.One, Handshake.None)
        {
        }

        public SerialPortConfiguration(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits, Handshake handshake)
        {
            PortName = portName;
            BaudRate = baudRate;
            Parity = parity;
            DataBits = dataBits;
            StopBits = stopBits;
            Handshake = handshake;
        }

        public virtual string PortName { get; set; }
        public virtual int BaudRate { get; set; }
        public virtual Parity Parity { get; set; }
        public virtual int DataBits { get; set; }
        public virtual StopBits StopBits { get; set; }
        public virtual Handshake Handshake { get; set; }

        /// <summary>
        /// Port names are compared through object.Equals, which for strings is ordinal and
        /// case-sensitive, so "COM1" and "com1" make two configurations unequal; two null port
        /// names count as equal.
        /// </summary>
        public bool Equals(SerialPortConfiguration other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.PortName, PortName) && other.BaudRate == BaudRate && other.Parity == Parity
                && other.DataBits == DataBits && other.StopBits == StopBits && other.Handshake == Handshake;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a SerialPortConfiguration, null included, casts to null and
            // so compares unequal.
            return Equals(obj as SerialPortConfiguration);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-xor wrap on overflow instead of throwing in a
            // checked build. Each step multiplies the running hash by 397 and xors in the next
            // field, so the field order matters. A null PortName contributes 0, which agrees with
            // Equals treating two nulls as equal.
            unchecked
            {
                var hashCode = PortName != null ? PortName.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ BaudRate;
                hashCode = (hashCode * 397) ^ (int)Parity;
                hashCode = (hashCode * 397) ^ DataBits;
                hashCode = (hashCode * 397) ^ (int)StopBits;
                hashCode = (hashCode * 397) ^ (int)Handshake;
                return hashCode;
            }
        }
    }
}
