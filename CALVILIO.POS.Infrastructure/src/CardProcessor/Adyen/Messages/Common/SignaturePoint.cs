/*
 * Holds X and Y of a signature point as strings, both empty after construction.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common {
    using System;
    using global::System.Diagnostics.CodeAnalysis;

    public class SignaturePoint {

        [AllowNull]
        public String X;
        [AllowNull]
        public String Y;

        public SignaturePoint() {

            X = "";
            Y = "";
        }
    }
}
