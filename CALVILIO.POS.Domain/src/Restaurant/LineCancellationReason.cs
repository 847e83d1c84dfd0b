/*
 * Describes a reason chosen when an order line is cancelled, as a logically deletable entity. It
 * carries display text, a priority and two flags: whether the cancellation generates a loss and
 * whether it prints on the kitchen printer. The parameterless constructor delegates with an empty
 * string, so every instance starts with non-null text, priority 0, no loss and kitchen printing
 * on.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    ///     Representa un mensaje a mostrar cuando se cancela una línea.
    /// </summary>
    public class LineCancellationReason : LogicalDeletionEntity<LineCancellationReason>
    {
        #region Attributes

        private string text;
        private int priority;
        private bool generateLoss;
        private bool printInKitckenPrinter;

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        public LineCancellationReason()
            : this(string.Empty)
        {
        }

        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        public LineCancellationReason(string text)
        {
            // Null is rejected only here at construction; the Text setter assigns whatever it
            // receives without repeating this check.
            Check.Require(text != null, "El texto no puede ser nulo");

            this.text = text;
            priority = 0;
            generateLoss = false;
            // Kitchen printing defaults to enabled, while GenerateLoss defaults to disabled.
            printInKitckenPrinter = true;
        }
        #endregion

        #region Properties

        /// <summary>
        ///     Relación del motivo
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        ///     Prioridad del Motivo
        /// </summary>
        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        public bool GenerateLoss
        {
            get { return generateLoss; }
            set { generateLoss = value; }
        }

        public bool PrintInKitckenPrinter
        {
            get { return printInKitckenPrinter; }
            set { printInKitckenPrinter = value; }
        }

        #endregion

        #region Override
        public override string ToString()
        {
            // With Id 5 and Text "Plato equivocado" this returns "Motivo de Cancelación/5: Plato
            // equivocado".
            return string.Format("Motivo de Cancelación/{0}: {1}", Id, Text);
        }

        #endregion
    }
}
