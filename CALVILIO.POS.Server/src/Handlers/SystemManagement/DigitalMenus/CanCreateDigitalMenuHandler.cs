/*
 * Decides whether another digital menu may be created. It compares the number of stored digital
 * menus with the licence count, and returns a yes/no flag plus, when refused, a localized reason
 * that quotes the licence total.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus;

public class CanCreateDigitalMenuHandler : AutoCommitMessageHandler<CanCreateDigitalMenuRequest>
{
    private readonly ILicenseManager licenseManager;
    private readonly IDigitalMenuRepository repository;

    public CanCreateDigitalMenuHandler(ILicenseManager licenseManager, IDigitalMenuRepository repository)
    {
        this.licenseManager = licenseManager;
        this.repository = repository;
    }

    protected override AbstractMessage Process(CanCreateDigitalMenuRequest request)
    {
        var digitalMenus = repository.FindAll().ToArray();
        var totalLicenses = licenseManager.GetTotalLicenses("SmartMenu");

        // Creation is allowed only while licences strictly exceed existing menus. With 3 licences
        // and 3 menus, CanCreate is false and Reason carries the message; with 0 licences nothing
        // can be created.
        return new CanCreateDigitalMenuResponse
        {
            CanCreate = totalLicenses > digitalMenus.Length,
            Reason = totalLicenses > digitalMenus.Length ? "" :
                Localize.Text(Res.Msg.MSG_CANNOT_CREATE_MORE_DIGITAL_MENUS,
                new object[] { totalLicenses })
        };
    }
}
