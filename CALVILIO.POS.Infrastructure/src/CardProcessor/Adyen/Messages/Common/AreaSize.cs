/*
 * Holds X and Y as strings, both starting as empty strings rather than null.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common {
    using System;
    using global::System.Diagnostics.CodeAnalysis;

    public class AreaSize {

        [AllowNull]
        public String X;
        [AllowNull]
        public String Y;

        public AreaSize() {

            X = "";
            Y = "";
        }
    }
}
