/*
 * Template block that prints LoyaltyInfoData raw between newline escapes when
 * data.HasLoyaltyInfoData is true.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
  public class LoyaltyInfoElement : ITemplateElement
  {
    public string BuildTemplate()
    {
      return "$if(data.HasLoyaltyInfoData)$$\\n$$data.LoyaltyInfoData;format=\"raw\"$$\\n$$endif$";
    }
  }
}
