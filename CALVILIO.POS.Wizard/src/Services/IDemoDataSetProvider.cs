/*
 * Contract for supplying the demo data sets that the wizard offers.
 */
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    public interface IDemoDataSetProvider
    {
        DemoDataSet[] GetDataSets();
    }
}
