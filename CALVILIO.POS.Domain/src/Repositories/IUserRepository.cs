/*
 * Extends the generic user repository with lookups of a single user by name or by card number.
 */
using CALVILIO.POS.Domain.Restaurant;
using System;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IUserRepository : IRepository<User>
    {
        User FindByName(String name);
        User FindByCardNumber(String cardNumber);
    }
}
