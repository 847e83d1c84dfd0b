/*
 * Extends the generic predefined note repository with array lookups of notes for one sale format
 * id and for the digital menu.
 */
using System;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPredefinedNoteRepository : IRepository<PredefinedNote>
    {
        PredefinedNote[] FindForSaleFormat(Int32 saleFormatId);
        PredefinedNote[] FindForDigitalMenu();
    }
}
