/*
 * Declares one operation: deleting cash activity before a given business day.
 */
using System;

namespace CALVILIO.POS.Domain.Services
{
    public interface ICashActivityDAO
    {
        void DeleteBefore(DateTime businessDay);
    }
}
