/*
 * Lists the demo data sets offered by the wizard by reflecting over Sample, turning each public
 * static SampleData property into a DemoDataSet named after the property.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class DemoDataSetProvider : IDemoDataSetProvider
    {
        public DemoDataSet[] GetDataSets()
        {
            // Reflection runs on every call, and the results are sorted by description rather than
            // by declaration order.
            var dataSets = typeof(Sample).GetProperties(BindingFlags.Static | BindingFlags.Public)
                .Where(x => x.PropertyType == typeof(SampleData))
                .Select(x => CreateFrom(x))
                .OrderBy(x => x.Description);
            return dataSets.ToArray();
        }

        private static DemoDataSet CreateFrom(PropertyInfo info)
        {
            // Every matching property needs a DescriptionAttribute, because First throws when
            // there is none.
            string description = info.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .Cast<DescriptionAttribute>()
                .First().Description;
            return new DemoDataSet(info.Name, description);
        }
    }
}
