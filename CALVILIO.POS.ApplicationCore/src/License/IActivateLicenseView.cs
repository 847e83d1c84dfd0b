/*
 * Activation screen contract: BindTo supplies the license modules to list, the machine id and a
 * default serial, and user actions go to the attached presenter.
 */
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Infrastructure.Licensing;
using System.Collections.Generic;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ApplicationCore.License
{
    public interface IActivateLicenseView : IView<IActivateLicensePresenter>
    {
        void BindTo(IEnumerable<LicenseContent> modules, string machineId, string defaultSerial);
    }
}
