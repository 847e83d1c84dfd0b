/*
 * Moves users between the integration document and the database. The importer gets each UserModel
 * through SaveItem, in Id order from SortExpression, and reports a failing item with
 * FormatErrorMessage. The exporter projects every stored user into a UserModel for the writer.
 * Both work on the current unit-of-work session under the same Users element name, so an exported
 * list can be imported back, except that passwords are never exported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Imports users by the external id: a missing user is inserted with that id and, without a
    /// profile in the document, gets the default profile. Absent optional fields keep the stored
    /// values.
    /// </summary>
    public class UserImporter<TDocument> : Importer<TDocument, UserModel>
    {
        public UserImporter(ILog logger, IDocumentValidator<TDocument> validator, IModelReader<TDocument> reader, IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        {}

        protected override string ElementName
        {
            get { return "Users"; }
        }

        protected override void SaveItem(UserModel model, GlobalData global)
        {
            // The document's id is used directly as the user's primary key, so an import updates
            // that user in place.
            var user = UnitOfWork.CurrentSession.Get<User>(model.Id);
            if (user == null)
            {
                user = new User(model.Name).SetIdFromIntegrationServices(model.Id);
                user.Profile = global.DefaultUserProfile;
                // Replicate inserts the row with the id set above instead of generating one; with
                // ReplicationMode.Exception it throws rather than overwrite if that id is already
                // stored.
                UnitOfWork.CurrentSession.Replicate(user, ReplicationMode.Exception);
            }
            user.Name = model.Name;
            model.Password.IfPresent(x => user.Password = x);
            // A profile id that is not found falls back to the default profile instead of failing
            // the item.
            model.ProfileId.IfPresent(x => user.Profile = UnitOfWork.CurrentSession.Get<UserProfile>(x) ?? global.DefaultUserProfile);
            UpdateDeletionDate(user, model.DeletionDate);

            // Writes the changes at once and then detaches the user, so the session does not keep
            // tracking every imported user across a long import and a later flush cannot touch
            // this one again.
            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Evict(user);
        }

        protected override string FormatErrorMessage(UserModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_USER, item.Id, item.Name);
        }

        protected override Func<UserModel, object> SortExpression
        {
            get { return x => x.Id; }
        }
    }

    /// <summary>
    /// Exports every user, deleted ones included, without passwords.
    /// </summary>
    public class UserExporter<TDocument> : MasterDataExporter<TDocument, UserModel>
    {
        public UserExporter(IModelWriter<TDocument> writer) : base(writer) { }

        protected override string ElementName
        {
            get { return "Users"; }
        }

        protected override IEnumerable<UserModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // Loads the whole table, deleted users included. Password is always written as not
            // found, ProfileId is always marked found, and DeletionDate goes through AsOptional.
            return UnitOfWork.CurrentSession.QueryOver<User>()
                .List<User>()
                .Select(user => new UserModel
                {
                    Id = user.Id,
                    Name = user.Name,
                    Password = XOptional<string>.NotFound("Password"),
                    ProfileId = user.Profile.Id.AsFound("ProfileId"),
                    DeletionDate = user.DeletionDate.AsOptional("DeletionDate")
                });
        }
    }

    [SerializeAs("User")]
    public class UserModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The XOptional fields separate an element missing from the document, which leaves the
        /// stored value unchanged on import, from one that is present.
        /// </summary>
        public XOptional<string> Password { get; set; }
        public XOptional<int> ProfileId { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
    }
}
