/*
 * Brings up the POS peripherals named in a Configuration, resolving each service from the Windsor
 * container, and reports whether all of them are ready. Initialize first sets the language for new
 * localizers and loads the skin. It then runs the steps in a fixed order joined by &&, so the
 * first failing step stops the rest. Every step except the cash control connection returns true at
 * once when its device is switched off. On failure, each step shows a message box on the UI thread
 * and logs at Fatal level.
 */
using System;
using System.Windows.Forms;
using Castle.Windsor;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.CardProcessor;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Infrastructure.Scale;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.NativeBridge.CastleHandlerSelectors;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.POS.NativeBridge.Handlers.CustomerDisplay.Services;
using CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using log4net;

namespace CALVILIO.POS.NativeBridge
{
    public class EnvironmentChecker
    {
        private readonly IWindsorContainer container;
        private readonly ILog logger = LogManager.GetLogger(typeof(EnvironmentChecker));

        public EnvironmentChecker(IWindsorContainer container)
        {
            this.container = container;
        }

        /// <summary>
        /// Returns false as soon as one step fails. Even with every device switched off, the cash
        /// control connection is still attempted.
        /// </summary>
        public bool Initialize(Configuration configuration)
        {
            var localizerFactory = container.Resolve<ILocalizerFactory>();
            localizerFactory.SetLanguageForNewLocalizers(configuration.LanguageCode);

            logger.Debug("---------------------------- {0}".F(configuration.Skin));
            SkinManager.LoadSkin(configuration.Skin);

            // The two settings steps run before the two connect steps. As a result, the handler
            // selectors already carry the configured types when the cash control service and the
            // pinpad are resolved.
            return InitializeDisplay(configuration) && InitializeScale(configuration) && 
                   InitializeCashControl(configuration) && InitializeCardProcessor(configuration) && 
                   ConnectCashControl() && ConnectCardProcessor(configuration) && StartFingerPrintReader(configuration);
        }

        /// <summary>
        /// Overridable. The default resolves IMessageBoxProvider and shows the box through
        /// UIThreadChecker.Invoke, which runs the call on the UI thread.
        /// </summary>
        protected virtual void ReportOnUIThread(string message, string caption, MessageBoxIcon icon)
        {
            UIThreadChecker.Invoke(() => 
                container.Resolve<IMessageBoxProvider>().Show(message, caption, icon));
        }

        private bool ConnectCardProcessor(Configuration configuration)
        {
            if (!configuration.UseCardProcessor)
                return true;

            try
            {
                // Reached only with UseCardProcessor true, after InitializeCardProcessor has set
                // the card processor selector's type.
                container.Resolve<IPinpad>().Connect();
                return true;
            }
            catch (Exception e)
            {
                ReportOnUIThread(Localize.Text(Res.Msg.MSG_COULD_NOT_INITIALIZE_CARD_PROCESSOR, e.Message),
                                Localize.Text(Res.Common.ERROR),
                                MessageBoxIcon.Warning);
                logger.Fatal("Error al inicializar la pasarela de pago", e);
                return false;
            }
        }

        private bool StartFingerPrintReader(Configuration configuration)
        {
            if (!configuration.UseFingerprintReader)
                return true;

            try
            {
                // Enable is always true here because of the early return above. It is assigned
                // before Start receives the configured fingerprints.
                container.Resolve<ILazyFingerprintReader>().Enable = configuration.UseFingerprintReader;
                container.Resolve<ILazyFingerprintReader>().Start(configuration.Fingerprints);
                return true;
            }
            catch (Exception e)
            {
                ReportOnUIThread(Localize.Text(Res.Msg.MSG_COULD_NOT_INITIALIZE_FINGERPRINTER_READER, e.Message),
                                Localize.Text(Res.Common.ERROR),
                                MessageBoxIcon.Warning);
                logger.Fatal("Error al inicializar el lector de huellas", e);
                return false;
            }
        }

        private bool ConnectCashControl()
        {
            // Unlike the other steps, this one has no configuration check and runs every time
            // Initialize gets this far.
            try
            {
                container.Resolve<ICashControlService>().Connect();
                return true;
            }
            catch (Exception e)
            {
                ReportOnUIThread(Localize.Text(Res.Msg.MSG_COULD_NOT_INITIALIZE_CASH_CONTROL, e.Message),
                                Localize.Text(Res.Common.ERROR),
                                MessageBoxIcon.Warning);
                logger.Fatal("Error al inicializar el CashControl", e);
                return false;
            }
        }

        private bool InitializeCashControl(Configuration configuration)
        {
            // Here the early return sits inside the try. As in every other step, a disabled device
            // counts as success.
            try
            {
                if (!configuration.UseCashControl)
                    return true;

                // The store is initialised from the XML text before GetSettings is called, and the
                // resulting Type goes to the selector used when the cash control service is
                // resolved.
                var cashControlSettingsStore = container.Resolve<ICashControlSettingsStore>();
                cashControlSettingsStore.Initialize(configuration.XmlCashControlSettings);
                var cashControlSettings = cashControlSettingsStore.GetSettings();

                var selector = container.Resolve<CashControlHandlerSelector>();
                selector.UseCashControl = configuration.UseCashControl;
                selector.CashControlType = cashControlSettings.Type;
                
                return true;
            }
            catch (CashControlException e)
            {
                ReportOnUIThread(
                    Localize.Text(Res.Msg.MSG_CANNOT_ESTABLISH_CONNECTION_WITH_CASHKEEPER, e.ToErrorMessage()), 
                    Localize.Text(Res.Common.ERROR),
                    MessageBoxIcon.Stop);
                logger.Fatal(Localize.Text(Res.Msg.MSG_CANNOT_ESTABLISH_CONNECTION_WITH_CASHKEEPER, e.ToErrorMessage()), e);
                return false;
            }
            catch (Exception e)
            {
                ReportOnUIThread(
                    Localize.Text(Res.Msg.MSG_CANNOT_ESTABLISH_CONNECTION_WITH_CASHKEEPER, e.Message),
                    Localize.Text(Res.Common.ERROR),
                    MessageBoxIcon.Stop);
                logger.Fatal(Localize.Text(Res.Msg.MSG_CANNOT_ESTABLISH_CONNECTION_WITH_CASHKEEPER, e.Message), e);
                return false;
            }
        }

        private bool InitializeCardProcessor(Configuration configuration)
        {
            try
            {
                if (!configuration.UseCardProcessor)
                    return true;

                // Same pattern as the cash control settings: initialise the store from XML, read
                // its settings, and pass the type to the card processor selector.
                var cardProcessorSettingsStore = container.Resolve<ICardProcessorSettingsStore>();
                cardProcessorSettingsStore.Initialize(configuration.XmlCardProcessorSettings);
                var cardProcessorSettings = cardProcessorSettingsStore.GetSettings();

                var selector = container.Resolve<CardProcessorHandlerSelector>();
                selector.UseProcessor = configuration.UseCardProcessor;
                selector.ProcessorType = cardProcessorSettings.Type;
                
                return true;
            }
            catch (Exception e)
            {
                ReportOnUIThread(Localize.Text(Res.Msg.MSG_CANNOT_CONFIGURE_CARD_PROCESSOR, e.Message),
                                Localize.Text(Res.Common.ERROR),
                                MessageBoxIcon.Stop);
                logger.Fatal(Localize.Text(Res.Msg.MSG_CANNOT_CONFIGURE_CARD_PROCESSOR, e.Message), e);
                return false;
            }
        }

        private bool InitializeDisplay(Configuration configuration)
        {
            try
            {
                if(!configuration.UseCustomerDisplay)
                    return true;

                // Opens the serial port described by CustomerDisplayPortConfiguration.
                container.Resolve<ISerialCustomerDisplay>().OpenPort(configuration.CustomerDisplayPortConfiguration);
                return true;
            }
            catch (Exception e)
            {
                ReportOnUIThread(Localize.Text(Res.Msg.MSG_COULD_NOT_INITIALIZE_CUSTOMER_DISPLAY, e.Message),
                                Localize.Text(Res.Common.ERROR),
                                MessageBoxIcon.Warning);
                logger.Fatal("Error al inicializar el visor", e);
                return false;
            }
        }

        private bool InitializeScale(Configuration configuration)
        {
            try
            {
                if (!configuration.UseScale)
                    return true;
                
                // TryStart reports failure through the error out parameter. A null or empty string
                // means the scale started, and an exception thrown by TryStart is handled by the
                // catch below.
                container.Resolve<IWeightReader>().TryStart(configuration.ScalePortConfiguration, out string error);

                if (!string.IsNullOrEmpty(error))
                {
                    ReportOnUIThread(Localize.Text(Res.Msg.MSG_COULD_NOT_INITIALIZE_SCALE, error),
                                     Localize.Text(Res.Common.ERROR),
                                     MessageBoxIcon.Warning);
                    logger.Fatal("Error al inicializar la balanza: {0}".F(error));
                }

                // A non-empty error fails the step after the message box. That stops Initialize
                // before any cash control or card processor step runs.
                return string.IsNullOrEmpty(error);
            }
            catch (Exception e)
            {
                ReportOnUIThread(Localize.Text(Res.Msg.MSG_COULD_NOT_INITIALIZE_SCALE, e.Message),
                                Localize.Text(Res.Common.ERROR),
                                MessageBoxIcon.Warning);
                logger.Fatal("Error al inicializar el visor", e);
                return false;
            }
        }
    }
}
