/*
 * XML shape for a Redsys response, rooted at Operaciones. The constructor pre-creates Result, so a
 * freshly created object never starts with a null Result.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Redsys;

using global::System.Xml.Serialization;

[XmlRoot("Operaciones")]
public class RedsysCardTransactionData
{
    public RedsysCardTransactionData()
    {
        this.Result = new OperationResult();
    }

    [XmlElement(ElementName = "ResultadoOperacion")]
    public OperationResult Result { get; set; }
}
