/*
 * Returns XML documents as an array of strings, which starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Verifactu.Messages;

[TypeScriptMessage]
public class GetVerifactuXmlResponse : AbstractMessage
{
    public GetVerifactuXmlResponse()
    {
        Xmls = [];
    }

    public string[] Xmls { get; set; }
}
