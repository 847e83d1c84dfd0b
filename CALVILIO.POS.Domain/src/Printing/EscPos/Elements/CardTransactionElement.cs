/*
 * Template block that prints the card transaction data raw between newline escapes when
 * data.HasCardTransactionData is true, and nothing otherwise.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
  public class CardTransactionElement : ITemplateElement
  {
    public string BuildTemplate()
    {
      return "$if(data.HasCardTransactionData)$$\\n$$data.CardTransactionData;format=\"raw\"$$\\n$$endif$";
    }
  }
}
