/*
 * Closes the day for given pos ids on behalf of a user and sender, or closes all open pos with no
 * arguments.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Common.DTOs;
    using System.Collections.Generic;

    public interface IForzeCloseDayService
    {
        void CloseDay(int userId, IEnumerable<int> posIds, SenderDTO sender);
        void CloseAllOpenPos();
    }
}
