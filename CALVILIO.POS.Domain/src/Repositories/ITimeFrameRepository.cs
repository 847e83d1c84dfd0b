/*
 * Contract to read the full list of TimeFrame entries and to store a full list back.
 */
using CALVILIO.POS.Domain.Restaurant;
using System.Collections.Generic;


namespace CALVILIO.POS.Domain.Repositories
{
    public interface ITimeFrameRepository
    {
        IList<TimeFrame> GetAll();

        void SetAll(IList<TimeFrame> frames);
    }
}
