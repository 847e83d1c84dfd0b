/*
 * Reads and updates scale sale items. It looks them up by scale and ticket strings or as pending
 * items, and updates one or more items in one call through params.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IScaleSaleItemRepository
    {
        IEnumerable<ScaleSaleItem> GetByScaleAndTicket(String scale, String ticket);
        void UpdateSale(params ScaleSaleItem[] scaleSaleItems);
        IEnumerable<ScaleSaleItem> GetPending();
    }
}
