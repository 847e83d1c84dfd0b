/*
 * Builds the same conditional fragment as the TicketBAI element but from data.VerifactuData: when
 * HasVerifactuData is true, it prints the raw header text and a QR image from base64 bitmap data,
 * between line breaks.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements {
    using JetBrains.Annotations;

    [UsedImplicitly]
    public class VerifactuElement : ITemplateElement {
        public string BuildTemplate()
        {
            return "$if(data.HasVerifactuData)$$\\n$" +
                   "$data.VerifactuData.VerifactuHeader;format=\"raw\"$" +
                   "$\\n$" +
                   "<img class=\"qr-image\" src=\"data:image/bmp;base64,$data.VerifactuData.QRAsBase64$\"/>" +
                   "$\\n$" +
                   "$endif$";
        }
    }
}
