/*
 * Saves a MyAgora account, but only after registering its credentials with the remote MyAgora web
 * service. Process builds or loads the account from the request DTO, sends the email and password
 * to the service, and either returns the service's refusal as an error or saves the account and
 * writes an audit event. The service URL is read from the persisted server settings on every call.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.MyAgoraAccounts
{
    using System;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Common.Localization;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Domain.Security;
    using CALVILIO.POS.Infrastructure.Configuration;
    using CALVILIO.POS.Infrastructure.Crypto;
    using CALVILIO.POS.Infrastructure.Proxies;
    using CALVILIO.POS.Infrastructure.System;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    using log4net;
    using CALVILIO.POS.Bus.Security.DTOs;

    public class SaveMyAgoraAccountHandler : AutoCommitMessageHandler<SaveMyAgoraAccountRequest>
    {
        private readonly IMyAgoraAccountRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IAgoraCryptoServiceProvider cryptoProvider;
        private readonly IObjectPersister<ServerSettings> serverSettingsStore;
        private readonly ILog logger;
        
        public SaveMyAgoraAccountHandler(
            IMyAgoraAccountRepository repository,
            IAuditEventDAO auditory,
            IAgoraCryptoServiceProvider cryptoProvider,
            IObjectPersister<ServerSettings> serverSettingsStore,
            ILog logger)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.cryptoProvider = cryptoProvider;
            this.serverSettingsStore = serverSettingsStore;
            this.logger = logger;
        }

        protected override AbstractMessage Process(SaveMyAgoraAccountRequest request)
        {
            var account = this.GetAccount(request.Data);

            (bool error, var message) = this.TryRegisterMyAgoraUser(account.Email, account.Password);

            if (error)
            {
                return new SaveMyAgoraAccountResponse { Error = message, HasError = error };
            }
            else
            {
                this.repository.Save(account);
                this.auditory.Register(
                    Audit.Event(AuditEventType.MyAgoraAccount_Save, request)
                        .Text(Msg.MSG_MY_AGORA_ACCOUNT_SAVED, Audit.String(account)));

                return new SaveMyAgoraAccountResponse { HasError = false };
            }            
        }

        /// <summary>
        /// An id of 0 means a new account built from the DTO's email and password. For any other
        /// id, the stored account is loaded and only its password is replaced; its email is not
        /// taken from the DTO.
        /// </summary>
        private MyAgoraAccount GetAccount(MyAgoraAccountForEditionDTO dto)
        {
            if (dto.Id == 0)
            {
                return new MyAgoraAccount(dto.Email, dto.Password);
            }

            var account = this.repository.FindById(dto.Id);
            account.Password = dto.Password;

            return account;
        }

        private (bool Error, string Message) TryRegisterMyAgoraUser(string email, string password)
        {
            try
            {
                // The credentials are serialized as XML, encrypted and encoded as Base64 before
                // being sent; the proxy receives only that encoded string.
                var encryptedUser = cryptoProvider.EncryptXmlToBase64(new UserRegistration { Email = email, Password = password });
                var registrationResult = new MyAgoraWebServiceProxy(this.serverSettingsStore.Load().MyAgoraServiceUrl).RegisterUser(encryptedUser);

                // UserUpdated is the one result treated as a refusal. The caller gets a localized
                // message that includes the email. Every other result counts as success.
                if (registrationResult == RegistrationResult.UserUpdated)
                {
                    return (true, Localize.Text(Msg.MSG_MY_AGORA_USER_ACCOUNT_ALREADY_EXISTS_BUT_PASSWORD_IS_INVALID, email));
                }

                return (false, string.Empty);
            }
            catch (Exception e)
            {
                this.logger.Error("No se ha podido registrar el usuario en MyAgora", e);
                return (false, Localize.Text(Msg.MSG_MY_AGORA_CONNECTION_COULD_NOT_BE_ESTABLISHED, e.Message));
            }
        }
    }
}
