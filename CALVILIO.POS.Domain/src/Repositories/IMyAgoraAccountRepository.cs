/*
 * Extends the generic account repository with a lookup of one account by email string.
 */
using System;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IMyAgoraAccountRepository : IRepository<MyAgoraAccount>
    {
        MyAgoraAccount FindByEmail(String email);
    }
}
