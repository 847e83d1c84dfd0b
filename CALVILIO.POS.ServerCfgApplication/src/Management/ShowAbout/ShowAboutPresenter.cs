/*
 * Shows the About dialog with the skin's icon, the product name and a text block describing the
 * installed licenses. That text is built from one container fetched through the licensing facade:
 * a demo header or per-license lines, followed by the expired licenses when there are any, then a
 * summary totalling module quantities across the active licenses. Any failure while fetching or
 * formatting replaces the whole text with a localized not-available message, so a licensing
 * problem does not keep the dialog from opening.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.ServerCfgApplication.Services;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ServerCfgApplication.Management.ShowAbout
{
    public class ShowAboutPresenter : Presenter, IShowAboutPresenter
    {
        private readonly ILicensingFacade licensingFacade;

        public ShowAboutPresenter(ILicensingFacade licenseFacade)
        {
            licensingFacade = licenseFacade;
        }

        public override void Execute()
        {
            // The using block disposes the form once the modal ShowOwnedDialog call returns.
            using (AboutForm dialog = new AboutForm())
            {
                dialog.ApplicationImage = SkinManager.CurrentSkin.Icons.AboutForm;
                dialog.ApplicationName = Application.ProductName;
                dialog.LicenseInfo = GetLicenseInformation();

                dialog.ShowOwnedDialog();
            }
        }

        private String GetLicenseInformation()
        {
            // Every exception from the facade or the formatting helpers is caught below, so the
            // dialog receives either the full text or the fallback, never a partial block.
            try
            {
                LicenseContainerDTO pack = licensingFacade.GetLicenseAndVersionContainer();
                StringBuilder licenseInfo = new StringBuilder();

                if (pack.Type == LicenseType.Demo)
                    AddDemoInfo(pack, licenseInfo);
                else
                    AddLicenseInfo(pack, licenseInfo);

                AddSummaryInfo(pack, licenseInfo);

                return licenseInfo.ToString();
            }
            catch
            {
                return Localize.Text(Res.Msg.MSG_LICENSE_INFO_NOT_AVAILABE_SERVER_IS_NOT_ALIVE);
            }
        }

        private static void AddDemoInfo(LicenseContainerDTO pack, StringBuilder builder)
        {
            // A demo pack must hold exactly one license, which is the same condition Single relies
            // on below.
            Check.Require(pack.Licenses.Length == 1, "Si es un pack de tipo demo, debería tener una única licencia dentro");

            builder
                .Append(Localize.Text(Res.Msg.MSG_DEMO))
                .AppendLine(pack.Licenses.Single().StatusInfo)
                .AppendLine();
        }

        private static void AddLicenseInfo(LicenseContainerDTO pack, StringBuilder builder)
        {
            builder.AppendLine(Localize.Text(Res.Msg.MSG_LICENSES)).AppendLine();
            AddLicensesInfo(pack.Licenses, builder);

            if (pack.ExpiredLicenses.Any())
            {
                builder.AppendLine()
                       .AppendLine(Localize.Text(Res.Msg.MSG_EXPIRED_LICENSES)).AppendLine();

                AddLicensesInfo(pack.ExpiredLicenses, builder);
            }
        }

        private static bool IsBundle(LicenseDTO[] licenses)
        {
            return licenses.Any(x => x.IsBundle);
        }

        private static void AddLicensesInfo(LicenseDTO[] licenses, StringBuilder builder)
        {
            // When any license is a bundle, only the first license in array order is printed, as
            // serial :: product plus its status, and no module lines appear for any of them.
            if (IsBundle(licenses))
            {
                var license = licenses.First();

                builder.AppendFormat("{0} :: {1}", license.Serial, license.Product)
                       .Append(String.IsNullOrEmpty(license.StatusInfo) ? String.Empty : " - " + license.StatusInfo)
                       .AppendLine();
            }
            else
            {
                // Otherwise each license, sorted by serial, yields one line per module; e.g.
                // serial S1, product P and a module of quantity 5 give "S1 :: P :: <module
                // description> (5) " followed by " - status" when a status is set.
                foreach (var license in licenses.OrderBy(x => x.Serial))
                {
                    foreach (var module in license.Modules)
                    {
                        string productName = "{0} :: {1}".F(license.Product, ModuleNames.GetDescription(module.Name));

                        builder.AppendFormat("{0} :: {1} ({2}) ", license.Serial, productName, FormatDeviceInformation(module.Quantity))
                               .Append(String.IsNullOrEmpty(license.StatusInfo) ? String.Empty : " - " + license.StatusInfo)
                               .AppendLine();
                    }
                }
            }
        }

        private static string FormatDeviceInformation(int devices)
        {
            // Only quantities above 1000 read as unlimited; exactly 1000 still prints as 1000.
            if (devices > 1000)
                return Localize.Text(Res.Msg.MSG_UNLIMITED_DEVICES);

            return devices.ToString();
        }

        private static void AddSummaryInfo(LicenseContainerDTO pack, StringBuilder builder)
        {
            builder.AppendLine();
            builder.AppendLine(Localize.Text(Res.Msg.MSG_GLOBAL_LICENSE_SUMMARY));
            builder.AppendLine();

            // Only pack.Licenses feed the summary, not ExpiredLicenses, and modules are grouped by
            // their raw name, sorted by it. E.g. two licenses each holding module X with
            // quantities 2 and 3 give "X: 5"; with 600 and 500 the sum of 1100 prints as the
            // unlimited text.
            pack
                .Licenses
                .SelectMany(x => x.Modules)
                .GroupBy(x => x.Name)
                .OrderBy(x => x.Key)
                .Aggregate(builder, (b, g) => b.AppendFormat("{0}: {1}\r\n", g.Key, FormatDeviceInformation(g.Sum(z => z.Quantity))));
        }
    }
}
