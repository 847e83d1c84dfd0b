/*
 * Mutable view-model pairing a sale centre's name with an optional number of locations.
 */
namespace CALVILIO.POS.Wizard.ViewModel
{
    using CALVILIO.Common.DBC;

    public class SaleCenterInfo
    {
        private int? numberOfLocations = null;
        private string name = "";

        public SaleCenterInfo(string name, int? numberOfLocations)
        {
            Check.Require(name != null, "El nombre no puede ser nulo.");
            // Null means no location count; any value must be positive, so 3 passes while 0 or -5
            // fail the check. The name may be empty but not null.
            Check.Require(!numberOfLocations.HasValue || (numberOfLocations > 0), "El número de ubicaciones debe ser nulo o mayor que 0.");

            this.name = name;
            this.numberOfLocations = numberOfLocations;
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public int? NumberOfLocations
        {
            get
            {
                return numberOfLocations;
            }
            set
            {
                numberOfLocations = value;
            }
        }
    }
}
