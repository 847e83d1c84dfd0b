/*
 * Declares a disposable customer display that opens a serial port from a configuration object and
 * then shows two lines of text.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using System;

namespace CALVILIO.POS.NativeBridge.Handlers.CustomerDisplay.Services
{
    public interface ISerialCustomerDisplay : IDisposable
    {
        public void OpenPort(
            SerialPortConfigurationDTO portConfig);

        public void Display(string line1, string line2);
    }
}
