using System;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    ///     Representa una opción de documento, con toda su configuración.
    /// </summary>
    public class DocumentOptions : IEquatable<DocumentOptions>
    {
        #region Constructors

        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        public DocumentOptions()
        {
            // Defaults: no printer and no template, so CreatePrintJob returns PrintJob.Null until
            // both are set. It also starts with one copy and both print modes at None.
            PrinterName = null;
            PrintTemplate = null;
            NumberOfCopies = 1;
            WhenPrint = WhenPrint.Never;
            DefaultWhenPrint = WhenPrint.Never;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Configuración de impresión.
        /// </summary>
        public PrintTemplate PrintTemplate { get; set; }

        /// <summary>
        ///     Nombre de la impresora.
        /// </summary>
        public string PrinterName { get; set; }

        /// <summary>
        ///     Configuración de cuando se debe imprimir.
        /// </summary>
        public WhenPrint WhenPrint { get; internal set; }

        /// <summary>
        ///     Configuración por defecto de cuando se debe imprimir.
        /// </summary>
        public WhenPrint DefaultWhenPrint { get; set; }

        public int NumberOfCopies { get; set; }

        #endregion

        #region Methods

        /// <summary>
        ///     Cambia el modo de impresión al valor siguiente a su valor actual.
        /// </summary>
        /// <remarks>
        ///     Si llegamos al valor máximo, vuelve al mínimo (es un ciclo).
        /// </remarks>
        public void ChangePrintMode()
        {
            // Enum.GetValues returns the members sorted by numeric value, not by declaration
            // order, so the cycle follows that order.
            var wheResults = Enum.GetValues(typeof (WhenPrint));

            // If WhenPrint holds a value that is not a named member, IndexOf gives -1 and the next
            // step lands on the first member.
            var currentIndex = Array.IndexOf(wheResults, WhenPrint);

            // Pre-increment then modulo wraps the cycle. With three members, index 2 becomes 3,
            // and 3 % 3 = 0 goes back to the first.
            WhenPrint = (WhenPrint) wheResults.GetValue(++currentIndex%wheResults.Length);
        }

        /// <summary>
        ///     Resetea la opción de impresión a su valor por defecto.
        /// </summary>
        public void ResetPrintMode()
        {
            WhenPrint = DefaultWhenPrint;
        }

        /// <summary>
        ///     Crea un <see cref="PrintJob" />.
        /// </summary>
        /// <param name="data">Los datos a imprimir.</param>
        /// <param name="executor">Encargado de ejecutar el trabajo de impresión.</param>
        /// <param name="numberOfCopies">
        ///     Número de copias. Si es null, se usa el <see cref="NumberOfCopies" /> para el cálculo.
        /// </param>
        /// <returns>
        ///     Trabajo de impresión.
        /// </returns>
        public PrintJob CreatePrintJob(DocumentPrintData data, ITicketPrintJobExecutor executor,
                                       int? numberOfCopies = null)
        {
            // A job needs both a non-empty printer name and a template. Otherwise the null job is
            // returned rather than null.
            if (!string.IsNullOrEmpty(PrinterName) && PrintTemplate != null)
            {
                // Only a null argument falls back to NumberOfCopies. An explicit 0 is passed
                // through unchanged.
                return PrintTemplate.CreatePrintJob(PrinterName, data, numberOfCopies ?? NumberOfCopies, executor);
            }

            return PrintJob.Null;
        }

        #endregion

        #region Equality Members

        /// <summary>
        /// DefaultWhenPrint is not part of equality, so two options that differ only in their
        /// default compare equal.
        /// </summary>
        public bool Equals(DocumentOptions documentOptions)
        {
            if (documentOptions == null)
            {
                return false;
            }

            if (!Equals(PrintTemplate, documentOptions.PrintTemplate))
            {
                return false;
            }

            if (!Equals(PrinterName, documentOptions.PrinterName))
            {
                return false;
            }

            if (!Equals(WhenPrint, documentOptions.WhenPrint))
            {
                return false;
            }

            if (!Equals(NumberOfCopies, documentOptions.NumberOfCopies))
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return Equals(obj as DocumentOptions);
        }

        /// <summary>
        /// Hashes the same four fields that Equals compares, so equal instances get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = PrintTemplate != null ? PrintTemplate.GetHashCode() : 0;
            hashCode = (hashCode*29) + (PrinterName != null ? PrinterName.GetHashCode() : 0);
            hashCode = (hashCode*29) + WhenPrint.GetHashCode();
            hashCode = (hashCode*29) + NumberOfCopies.GetHashCode();

            return hashCode;
        }

        #endregion
    }
}
