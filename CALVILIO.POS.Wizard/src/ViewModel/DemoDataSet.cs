/*
 * Immutable pair of a property name and a description, both set once in the constructor and
 * exposed only through read-only properties.
 */
namespace CALVILIO.POS.Wizard.ViewModel
{
    public class DemoDataSet
    {
        private readonly string propertyName;
        private readonly string description;

        public DemoDataSet(string propertyName, string description)
        {
            this.propertyName = propertyName;
            this.description = description;
        }

        public string PropertyName
        {
            get { return this.propertyName; }
        }

        public string Description
        {
            get { return description; }
        }
    }
}
