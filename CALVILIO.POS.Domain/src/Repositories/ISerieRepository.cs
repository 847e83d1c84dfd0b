/*
 * Declares storage for series: add, delete, find by id or name, and list all. It also checks
 * whether a series can be deleted and reads the highest existing number and business day recorded
 * under a series name.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISerieRepository
    {
        void Add(Serie serie);
        IEnumerable<Serie> FindAll();
        void Delete(Serie serie);
        Serie FindById(Int32 id);
        /// <summary>
        /// Takes the series name, not a Serie entity or id, and returns an Int32.
        /// </summary>
        Int32 GetMaxExistingNumber(String serieName);
        Serie FindByName(String serieName);
        Boolean CanDelete(Serie serie);
        DateTime GetMaxExistingBusinessDay(String serieName);
    }
}
