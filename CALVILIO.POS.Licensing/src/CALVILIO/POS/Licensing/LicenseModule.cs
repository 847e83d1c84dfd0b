/*
 * Immutable pair of a module name and its quantity. License adds up quantities per name, and the
 * container caps the POSLite total at one.
 */
namespace CALVILIO.POS.Licensing
{
    public class LicenseModule
    {
        private readonly string name;
        private readonly int quantity;

        public LicenseModule(string name, int quantity)
        {
            this.name = name;
            this.quantity = quantity;
        }

        public string Name
        {
            get { return this.name; }
        }

        public int Quantity
        {
            get { return this.quantity; }
        } 
    }
}
