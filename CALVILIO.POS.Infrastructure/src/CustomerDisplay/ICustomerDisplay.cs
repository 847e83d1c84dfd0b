/*
 * Drives a customer display: initialise it from configuration, show two text lines, clear it, and
 * report its line length.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Infrastructure.CustomerDisplay
{
    public interface ICustomerDisplay
    {
        void Initialize(CustomerDisplayConfigurationDTO configuration);
        void Display(string line1, string line2);
        int LineLength { get; }
        void Clear();
    }
}
