/*
 * Extends the generic stock change repository with a lookup of the fixes made to a stock change
 * and two single loads by id.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IStockChangeRepository : IRepository<StockChange>
    {
        /// <summary>
        /// Takes the id of the stock change that was fixed and returns the stock changes that fix
        /// it.
        /// </summary>
        IEnumerable<StockChange> FindFixesOfId(Int32 stockChangeThatHasBeenFixed);
        StockChange GetForModification(int id);
        
        /// <summary>
        /// Sits beside GetForModification and the inherited FindById, which take the same int id.
        /// </summary>
        StockChange GetById(int id);
    }
}
