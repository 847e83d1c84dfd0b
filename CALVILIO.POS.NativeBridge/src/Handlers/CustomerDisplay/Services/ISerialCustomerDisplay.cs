/*
 * Contract for a two-line text display on a serial port: OpenPort must run before Display,
 * LineLength gives the width each line is brought to, and Dispose releases the port.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.CustomerDisplay.Services
{
    using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
    using System;
    using System.IO.Ports;

    public interface ISerialCustomerDisplay : IDisposable
    {
        int LineLength { get; }

        void OpenPort(SerialPortConfigurationDTO portConfig);

        void Display(string line1, string line2);
    }
}
