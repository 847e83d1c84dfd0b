using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Infrastructure.Printing.Impl;

namespace CALVILIO.POS.Infrastructure.Printing
{
    public class PrinterSettings
    {
        /// <summary>
        /// Retraso de espera a que la impresora despierte de su reposo en valor por defecto
        /// </summary>
        public static readonly TimeSpan DEFAULT_WAKE_UP_DELAY = TimeSpan.FromMilliseconds(0);

        /// <summary>
        /// Secuencia de comandos inicial en formato pseudo-xml-ESC/XXXX que se envía la primera,
        /// en el tag es buena idea meter cosas como el 1B7400 con la página de códigos y el 1B40 que indica a la impresora que se desea resetear
        /// </summary>
        public const string DEFAULT_SETUP_SEQUENCE = "";

        private readonly string setupSequence;

        private readonly TimeSpan wakeUpDelay;
        private readonly ICharTranslator charTranslator;

        /// <summary>
        /// Defaults are an empty setup sequence, no wake-up delay and the default translator.
        /// </summary>
        public PrinterSettings():this(DEFAULT_SETUP_SEQUENCE, DEFAULT_WAKE_UP_DELAY, new DefaultCharTranslator())
        {
        }

        public PrinterSettings(ICharTranslator charTranslator)
            : this(DEFAULT_SETUP_SEQUENCE, DEFAULT_WAKE_UP_DELAY, charTranslator)
        {
        }

        /// <summary>
        /// The setup sequence and translator are required; an empty sequence is allowed and adds
        /// nothing after the reset and code page.
        /// </summary>
        public PrinterSettings(string setupSequence, TimeSpan wakeUpDelay, ICharTranslator charTranslator)
        {
            Check.Require(setupSequence != null, "La secuencia de configuración no puede ser nula.");
            Check.Require(charTranslator != null, "El traductor de caracteres no puede ser nulo.");

            this.setupSequence = setupSequence;
            this.wakeUpDelay = wakeUpDelay;
            this.charTranslator = charTranslator;
        }

        /// <summary>
        /// Parsed as tagged text by EscPosDocument right after its reset and code-page commands.
        /// </summary>
        public string SetupSequence
        {
            get { return setupSequence; }
        }

        public TimeSpan WakeUpDelay
        {
            get { return wakeUpDelay; }
        }

        /// <summary>
        /// Supplies both the printer code page byte and the per-character byte translation used for
        /// text, barcodes and QR data.
        /// </summary>
        public ICharTranslator CharTranslator
        {
            get { return charTranslator; }
        }
    }
}
