/*
 * Returns every chain as an array together with the environment. The array starts empty and the
 * environment defaults to Production.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Verifactu.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Verifactu.Messages;

[TypeScriptMessage]
public class GetAllVerifactuChainResponse : AbstractMessage
{
    public GetAllVerifactuChainResponse()
    {
        All = [];
        Environment = VerifactuEnvironment.Production;
    }

    public VerifactuChainDTO[] All { get; set; }
    public VerifactuEnvironment Environment { get; set; }
}
