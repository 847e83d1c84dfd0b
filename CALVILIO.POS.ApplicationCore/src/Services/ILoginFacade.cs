/*
 * Login contract: sign in with user and password or with a card number, each returning success;
 * sign out; and list the users available to sign in.
 */
using CALVILIO.POS.Infrastructure.System;
using System.Collections.Generic;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.ApplicationCore.UI;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface ILoginFacade
    {
        bool SignIn(string user, string password);
        bool SignIn(string cardNumber);
        void SignOut();
        IEnumerable<AvailableUserDTO> GetAvailableUsers();
    }
}
