/*
 * Emits a template fragment that prints only when data.HasTicketBAIData is true; it then shows the
 * raw TicketBAI id and a QR image built from base64 bitmap data, between line breaks.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
    public class TicketBAIElement : ITemplateElement
    {
        public string BuildTemplate()
        {
            return "$if(data.HasTicketBAIData)$$\\n$" +
                   "$data.TicketBAIData.IdTicketBAI;format=\"raw\"$" +
                   "$\\n$" +
                   "<img class=\"qr-image\" src=\"data:image/bmp;base64,$data.TicketBAIData.QRAsBase64$\"/>" +
                   "$\\n$" +
                   "$endif$";
        }
    }
}
