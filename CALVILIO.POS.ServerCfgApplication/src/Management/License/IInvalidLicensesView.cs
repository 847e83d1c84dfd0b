/*
 * View that lists the required modules, bound through BindTo as plain name strings.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.ServerCfgApplication.Management.License
{
    public interface IInvalidLicensesView : CALVILIO.Windows.Forms.IView
    {
        void BindTo(IEnumerable<string> requiredModules);
    }
}
