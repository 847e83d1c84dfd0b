using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.TBAI;

public interface ICreateTicketBAIDataParamsFactory
{
    /// <summary>
    /// Uses a <see cref="TicketBAISettings"/> instance to create a new instance of <see cref="TicketBAIDataParams"/>
    /// </summary>
    /// <param name="settings">The fiscal settings for TBAI</param>
    /// <returns>A new instance of <see cref="TicketBAIDataParams"/></returns>
    TicketBAIDataParams Create(TicketBAISettings settings);
}
