/*
 * Stores and finds textual info attached to digital menu items, with every call taking
 * IDigitalMenuItem values or ids of them.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IDigitalMenuItemTextualInfoRepository
    {
        void Save(DigitalMenuItemTextualInfo info);
        void DeleteBy<T>(T item) where T : IDigitalMenuItem;
        DigitalMenuItemTextualInfo FindBy(IDigitalMenuItem item);
        /// <summary>
        /// The type argument T names which kind of IDigitalMenuItem the bare Int32 ids refer to.
        /// </summary>
        IList<DigitalMenuItemTextualInfo> FindAllBy<T>(int[] ids) where T : IDigitalMenuItem;
    }
}
