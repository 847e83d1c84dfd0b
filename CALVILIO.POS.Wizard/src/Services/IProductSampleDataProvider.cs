/*
 * Contract for loading product sample data, grouped as family entries.
 */
using System.Collections.Generic;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    public interface IProductSampleDataProvider
    {
        IList<FamilyInfo> GetData();
    }
}
