/*
 * Plain view that lists the required module names given to BindTo.
 */
using CALVILIO.Windows.Forms;
using System.Collections.Generic;

namespace CALVILIO.POS.ApplicationCore.License
{
    public interface IInvalidLicensesView : IView
    {
        void BindTo(IEnumerable<string> requiredModules);
    }
}
