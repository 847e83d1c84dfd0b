/*
 * Holds the error and warning messages from an XSD validation and reports whether each list has
 * any entries.
 */
using System.Collections.Generic;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using System.Linq;

namespace CALVILIO.POS.Server.Extensions
{
    public class XsdValidationResult
    {
        public XsdValidationResult(IEnumerable<string> errors, IEnumerable<string> warnings)
        {
            Errors = errors;
            Warnings = warnings;
        }
        public IEnumerable<string> Errors { get; private set; }
        public IEnumerable<string> Warnings { get; private set; }

        /// <summary>
        /// Any enumerates the stored sequence on each call, so a lazy sequence is evaluated again
        /// every time.
        /// </summary>
        public bool HasErrors { get { return Errors.Any();} }
        public bool HasWarnings { get { return Warnings.Any(); } }
    }
}
