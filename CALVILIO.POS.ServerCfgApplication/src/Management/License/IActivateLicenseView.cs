/*
 * License activation view. BindTo receives the module licenses, machine id, default serial, owner,
 * and an optional license container that may be absent.
 */
using System.Collections.Generic;
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.ServerCfgApplication.Management.License
{
    public interface IActivateLicenseView : IView<IActivateLicensePresenter>
    {
        void BindTo(IEnumerable<LicenseContent> modules, string machineId, string defaultSerial, LicenseOwner owner, Maybe<LicenseContainerDTO> container);
    }
}
