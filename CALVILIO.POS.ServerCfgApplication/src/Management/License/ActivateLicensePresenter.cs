/*
 * Runs the license activation dialog. Execute first requires write access to the application
 * folder, and asks to restart as administrator if it is missing. It then loads the optional
 * license and version container, binds the local licenses, machine id and owner to the view, and
 * shows the view as an owned dialog. The view calls back into Activate, ReactivateAllLicenses,
 * RefreshLicenses and Cancel. Reactivation goes to a nested helper that moves license files into a
 * subfolder, activates each one again, and moves back any that remain if one failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.DBC;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.ServerCfgApplication.Services;
using CALVILIO.Windows.Forms;
using log4net;
using System.Text.RegularExpressions;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

namespace CALVILIO.POS.ServerCfgApplication.Management.License
{
    public class ActivateLicensePresenter : Presenter<NextAction>, IActivateLicensePresenter
    {
        private readonly ILicensingFacade facade;

        private readonly IActivateLicenseView view;
        private readonly IConfirmOwnerView confirmOwnerView;
        private readonly ISystemEnvironment systemEnvironment;
        private readonly IMachineIdGenerator generator;
        private readonly ILog log;
        /// <summary>
        /// Starts empty and is filled once by TryUpdateContainer during Execute. It is then passed
        /// unchanged to the view on every refresh.
        /// </summary>
        private Maybe<LicenseContainerDTO> container = Maybe<LicenseContainerDTO>.Empty;

        public ActivateLicensePresenter(ILicensingFacade facade, IActivateLicenseView view, ISystemEnvironment systemEnvironment, IMachineIdGenerator generator, IConfirmOwnerView confirmOwnerView, ILog log)
        {
            this.facade = facade;
            this.generator = generator;
            this.confirmOwnerView = confirmOwnerView;
            this.log = log;

            this.systemEnvironment = systemEnvironment;
            this.view = view;
        }

        public override void Execute()
        {
            // The outcome is set to None up front. Only the unwritable-folder branch below
            // replaces it, with SetFailed.
            SetCompleted(NextAction.None);
            // Activation and reactivation create and move license files under the application
            // location. Without write access the dialog is not shown at all.
            if (!systemEnvironment.CanWriteToAppLocation)
            {
                systemEnvironment.TryRestartCurrentProcessAsAdmin(Localize.Text(Res.Msg.MSG_USER_CAN_NOT_WRITE_TO_APP_LOCATION));
                SetFailed();
                return;
            }

            // The container has to be loaded before the first refresh, because RefreshLicenses
            // hands it to the view.
            TryUpdateContainer();
            RefreshLicenses(string.Empty, null);
            // The presenter is attached before the modal dialog opens, so the view's callbacks
            // reach it.
            view.AttachPresenter(this);
            ShowOwnedDialog((IView)view);
        }

        /// <summary>
        /// Any exception from the facade is swallowed and the container falls back to Empty, so the
        /// dialog still opens without version data.
        /// </summary>
        private void TryUpdateContainer()
        {
            try
            {
                container = facade.GetLicenseAndVersionContainer();
            }
            catch
            {
                container = Maybe<LicenseContainerDTO>.Empty;
            }
        }

        private IEnumerable<LicenseContent> GetLicenses()
        {
            return facade.GetLocalLicenses();
        }

        /// <summary>
        /// The view shows introducedSerial again, which is non-empty only after a failed Activate.
        /// Empty input shows no serial.
        /// </summary>
        public void RefreshLicenses(string introducedSerial, LicenseOwner introducedOwner)
        {
            var licenses = GetLicenses();
            // The owner is chosen in this order: the introduced owner if it is not null, else the
            // owner of the first license whose owner is not empty, else a new empty owner. For
            // example, with a null introduced owner and licenses A (empty owner) and B (owner X),
            // the result is X.
            var owner = introducedOwner ?? licenses.FirstOrDefault(x => !x.Owner.IsEmpty()).ToMaybe().Convert(x => x.Owner).GetValueOr(new LicenseOwner()); // Guardamos el propietario que puede ser el mismo introducido
            view.BindTo(licenses, generator.Generate(), introducedSerial, owner, this.container);
        }

        /// <summary>
        /// On success the view keeps the owner that was supplied. On failure the owner is taken
        /// from the licenses again. The outcome is None either way.
        /// </summary>
        public void ReactivateAllLicenses(LicenseOwner owner)
        {
            var reactivator = new Reactivator(MessageBox, this.systemEnvironment, this.facade, this.log);
            bool success = reactivator.ReactivateAllLicenses(owner);
            RefreshLicenses(string.Empty, success ? owner : null);
            SetCompleted(NextAction.None);
        }

        /// <summary>
        /// The checks run in this order: Lite, bundle, new owner, already activated. Any refusal
        /// returns early, and the finally block still refreshes the view with an empty serial.
        /// </summary>
        public void Activate(bool isNewOwner, string serial, LicenseOwner owner)
        {
            // This is set only in the catch block. Only a failed activation leaves the serial in
            // the view for correction.
            var recentSerial = string.Empty;
            try
            {
                if (!ConfirmNewActivationIfPosLiteLicenseIsActivated())
                {
                    return;
                }

                if (!ConfirmNewActivationIfBundleLicenseIsActivated(serial))
                {
                    return;
                }

                // The owner confirmation dialog is shown only when the caller marks the owner as
                // new.
                if (isNewOwner && !ConfirmNewOwner(owner))
                {
                    return;
                }

                // A serial that is already active on this device does not block activation. The
                // user is only asked whether to continue.
                if (this.facade.IsLicenseAlreadyActivated(serial))
                {
                    if (MessageBox.ShowYesNo(Localize.Text(Res.Msg.MSG_LICENSE_SERIAL_ALREADY_ACTIVATED_IN_THE_CURRENT_DEVICE), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                }

                this.facade.ActivateLicense(serial, owner);
                MessageBox.Show(Localize.Text(Res.Msg.MSG_ACTIVATION_WITH_SUCCESS), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning);
                // The outcome is set only after the facade activates the serial without throwing.
                this.SetCompleted(NextAction.None);
            }
            catch (Exception e)
            {
                // This catch also covers exceptions from the facade queries made during the
                // confirmation steps.
                log.Error("No se ha podido activar la licencia " + serial, e);
                MessageBox.Show(Localize.Text(Res.Msg.MSG_PRODUCT_LICENSE_ACTIVATION_ERROR, e.Message), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning);
                recentSerial = serial;
            }
            finally
            {
                RefreshLicenses(recentSerial, owner);
            }
        }

        private bool ConfirmNewActivationIfPosLiteLicenseIsActivated()
        {
            if (this.facade.IsProbablyLite())
            {
                var result = MessageBox.ShowYesNo(Localize.Text(Res.Msg.MSG_ACTIVATION_WITH_EXISTING_POS_LITE_LICENSE), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning);
                return result == DialogResult.Yes;
            }

            return true;
        }

        /// <summary>
        /// Unlike the Lite check, this one blocks and does not ask. When a bundle is detected, only
        /// serials in its list pass. If no bundle is detected, any serial passes.
        /// </summary>
        private bool ConfirmNewActivationIfBundleLicenseIsActivated(string serial)
        {
            if (this.facade.IsProbablyBundle(out string[] bundledSerialList) && !bundledSerialList.Contains(serial))
            {
                MessageBox.Show(Localize.Text(Res.Msg.MSG_ACTIVATION_WITH_EXISTING_BUNDLE_LICENSE), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private bool ConfirmNewOwner(LicenseOwner owner)
        {
            return this.confirmOwnerView.ConfirmOwner(owner);
        }

        /// <summary>
        /// Only closes the view with Cancel. The presenter's outcome keeps whatever value was last
        /// set.
        /// </summary>
        public void Cancel()
        {
            this.view.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// A new instance is created for each reactivation and holds only its dependencies. The
        /// state between steps lives in the files of the temporary folder.
        /// </summary>
        private class Reactivator
        {
            /// <summary>
            /// The subfolder is created directly under the application location and is rebuilt on
            /// each reactivation.
            /// </summary>
            private const string REACTIVATION_TEMP_FOLDER = "previous-licenses";
            private readonly IMessageBoxProvider messageBox;
            private readonly ISystemEnvironment environment;
            private readonly ILicensingFacade facade;
            private readonly ILog log;
            public Reactivator(IMessageBoxProvider messageBox, ISystemEnvironment environment,
                ILicensingFacade facade, ILog log)
            {
                this.messageBox = messageBox;
                this.environment = environment;
                this.facade = facade;
                this.log = log;
            }

            /// <summary>
            /// If the files cannot be moved, nothing is activated and false is returned.
            /// </summary>
            public bool ReactivateAllLicenses(LicenseOwner owner)
            {
                if (!TryToMoveLicensesToTemporaryFolder())
                {
                    return false;
                }
                ReactivateLicensesOneByOne(owner, out var errors);
                return ReportResult(errors);
            }

            /// <summary>
            /// The name must be lic_ or mod_, then five hyphen-separated groups of five word
            /// characters, then .xml. For example, mod_ABCDE-12345-FGHIJ-67890-KLMNO.xml matches
            /// and LIC_ABCDE-12345-FGHIJ-67890-KLMNO.xml does not. The single named lic file is
            /// excluded, so it is never moved or reactivated.
            /// </summary>
            private static bool IsReactivableLicenseFile(string filenameWithPath)
            {
                return Regex.IsMatch(Path.GetFileName(filenameWithPath), @"^(lic|mod)_\w{5}-\w{5}-\w{5}-\w{5}-\w{5}\.xml$")
                    && Path.GetFileName(filenameWithPath) != "lic_00000-00000-00000-00000-00000.xml";
            }

            private void ReactivateLicensesOneByOne(LicenseOwner owner, out string errors)
            {
                // The owner is checked once before the loop, because every serial is activated
                // with this same owner.
                Check.Require(!owner.IsEmpty(), "No se pueden reactivar licencias si no hay datos del propietario");
                errors = string.Empty;
                // Each file that activates without error is deleted from the temporary folder.
                // When the loop ends, the folder holds only the files that failed, and those are
                // what the restore step moves back.
                foreach (var filename in GetReactivableLicenseFiles(GetTempFolder()))
                {
                    var serial = this.GetSerial(filename);
                    try
                    {
                        log.Info("Reactivando licencia " + serial);
                        facade.ActivateLicense(serial, owner);
                        File.Delete(filename);
                    }
                    catch (Exception ex)
                    {
                        log.Info("Error al reactivar licencia " + serial + ": " + ex.Message);
                        // Each failure adds a line of the form newline, dash, serial, colon,
                        // message. A non-empty result means at least one serial failed.
                        errors = errors + "\r\n-" + GetSerial(filename) + ": " + ex.Message;
                    }
                }
            }

            /// <summary>
            /// Any earlier temporary folder is deleted recursively before the move. If a move
            /// throws partway through, the files already moved stay in the temporary folder and
            /// false is returned.
            /// </summary>
            private bool TryToMoveLicensesToTemporaryFolder()
            {
                var temporaryLocation = GetTempFolder();
                try
                {
                    if (Directory.Exists(temporaryLocation))
                    {
                        Directory.Delete(temporaryLocation, true);
                    }
                    Directory.CreateDirectory(temporaryLocation);

                    foreach (var filenameWithPath in GetReactivableLicenseFiles(environment.ApplicationLocation))
                    {
                        File.Move(filenameWithPath, Path.Combine(temporaryLocation, Path.GetFileName(filenameWithPath)));
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    log.Error("No se han podido mover las licencias a " + temporaryLocation, ex);
                    messageBox.Show(Localize.Text(Res.Msg.MSG_LICENSES_COULD_NOT_BE_MOVED_TO_TEMP_FOLDER, temporaryLocation, ex.Message), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
                    return false;
                }
            }

            private string GetSerial(string filePath)
            {
                // Every occurrence of lic_, mod_ and .xml is removed. For example,
                // lic_ABCDE-12345-FGHIJ-67890-KLMNO.xml gives ABCDE-12345-FGHIJ-67890-KLMNO.
                return Path.GetFileName(filePath).Replace("lic_", string.Empty).Replace("mod_", string.Empty).Replace(".xml", string.Empty);
            }

            private string[] GetReactivableLicenseFiles(string pathLocation)
            {
                // Directory.GetFiles only lists the top level, so the temporary subfolder's own
                // files are not included when the application folder is scanned.
                return Directory.GetFiles(pathLocation).Where(IsReactivableLicenseFile).ToArray();
            }

            private string GetTempFolder()
            {
                return Path.Combine(environment.ApplicationLocation, REACTIVATION_TEMP_FOLDER);
            }

            /// <summary>
            /// On success the temporary folder is left in place. On any error the remaining files
            /// are moved back after the message.
            /// </summary>
            private bool ReportResult(string errors)
            {
                if (string.IsNullOrEmpty(errors))
                {
                    messageBox.Show(Localize.Text(Res.Msg.MSG_LICENSES_REACTIVATED_SUCCESSFULLY), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
                    return true;
                }

                messageBox.Show(Localize.Text(Res.Msg.MSG_LICENSES_COULD_NOT_BE_REACTIVATED, errors), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);

                RestoreLicensesFromTempFolder();

                return false;
            }

            /// <summary>
            /// If a move fails, for example because the destination already exists, the remaining
            /// files stay behind. The message then shows the temporary folder path so those files
            /// can still be found.
            /// </summary>
            private void RestoreLicensesFromTempFolder()
            {
                this.log.Info("Recuperando licencias de la carpeta " + GetTempFolder());
                try
                {
                    foreach (var filename in GetReactivableLicenseFiles(GetTempFolder()))
                    {
                        this.log.Info("Moviendo " + filename + " a " + this.environment.ApplicationLocation);
                        File.Move(filename, Path.Combine(environment.ApplicationLocation, Path.GetFileName(filename)));
                    }
                }
                catch (Exception ex)
                {
                    log.Error("No se han podido restaurar a " + this.environment.ApplicationLocation, ex);
                    messageBox.Show(
                        Localize.Text(Res.Msg.MSG_LICENSES_COULD_NOT_BE_RESTORED, GetTempFolder(), ex.Message),
                        Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
                }
            }
        }
    }
}
