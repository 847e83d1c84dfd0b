/*
 * Holds the settings for opening a serial port (name, baud rate, parity, data bits, stop bits and
 * handshake) using the System.IO.Ports enums. It implements IEquatable, so two configurations
 * compare by all six values. Equals(object) accepts only this exact type and forwards to the typed
 * overload, GetHashCode mixes the same six fields, and ToString prints all of them.
 */
using System;
using System.IO.Ports;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class SerialPortConfigurationDTO: IEquatable<SerialPortConfigurationDTO>
{
    public SerialPortConfigurationDTO()
    {
        PortName = "";
        // The defaults are 9600 baud, 8 data bits, no parity, one stop bit and no handshake.
        // PortName stays empty until it is chosen.
        BaudRate = 9600;
        Parity = Parity.None;
        DataBits = 8;
        StopBits = StopBits.One;
        Handshake = Handshake.None;
    }

    public string PortName { get; set; }
    public int BaudRate { get; set; }
    public Parity Parity { get; set; }
    public int DataBits { get; set; }
    public StopBits StopBits { get; set; }
    public Handshake Handshake { get; set; }

    public override string ToString()
    {
        return String.Format("PortName: {0}, BaudRate: {1}, Parity: {2}, DataBits: {3}, StopBits: {4}, Handshake: {5}",
            PortName, BaudRate, Parity, DataBits, StopBits, Handshake);
    }

    public bool Equals(SerialPortConfigurationDTO other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        return Object.Equals(other.PortName, PortName) && other.BaudRate == BaudRate && Object.Equals(other.Parity, Parity) && other.DataBits == DataBits && Object.Equals(other.StopBits, StopBits) && Object.Equals(other.Handshake, Handshake);
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != typeof(SerialPortConfigurationDTO))
        {
            return false;
        }
        return Equals((SerialPortConfigurationDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // The hash starts from the port name, or 0 when it is null, then multiplies by 397 and
            // XORs in each further field; overflow wraps inside unchecked.
            var hashCode = (PortName != null ? PortName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ BaudRate;
            hashCode = (hashCode * 397) ^ Parity.GetHashCode();
            hashCode = (hashCode * 397) ^ DataBits;
            hashCode = (hashCode * 397) ^ StopBits.GetHashCode();
            hashCode = (hashCode * 397) ^ Handshake.GetHashCode();
            return hashCode;
        }
    }
}
