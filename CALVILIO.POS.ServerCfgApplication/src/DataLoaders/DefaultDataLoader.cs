/*
 * Seeds a new database with a default company, units of measurement, VAT rates, print templates,
 * workplace, warehouse, payment methods, allergens, profiles, users, customer, time frames and a
 * preparation counter, all inside one transaction. LoadData opens the loader environment, a unit
 * of work and a transaction, then calls the Load steps in a fixed order and commits once at the
 * end. Later steps read what earlier steps saved: the workplace needs the VAT with id 1 and the
 * kitchen print template, the user profiles need the quick payment permission, and the admin user
 * needs the admin profile. Subclasses add their own data through LoadAdditionalData, which runs
 * last, before the commit.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.ServerCfgApplication.Services;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    /// <summary>
    /// Default IDataLoader; LoadData and LoadAdditionalData are virtual, so a derived loader can
    /// extend the seeding or replace it while reusing the Session, Images, Logger and Environment
    /// helpers.
    /// </summary>
    public class DefaultDataLoader : IDataLoader
    {
        /// <summary>
        /// Base64 text for the quick payment button's light image; LoadQuickPaymentButton decodes
        /// it with Convert.FromBase64String, which throws FormatException if the text is not valid
        /// Base64.
        /// </summary>
        private const string QUICK_PAYMENT_LIGHT_IMAGE = "iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAYAAACqaXHeAAAAAXNSR0IArs4c6QAABMhJREFUeJztmr9yIkcQxr/euyoJJeYNvAokVhCYewOcu+oY6nKLzJnQE0h+AqHMGSh3aVCVc6QnMBewglMAegMpOYlAfA4WoeXPArPAItftL9udmd6e3p6Znp4BYmJiYmJiYmJiYmJifkBk0woE0dR7WQsfPhPMErAFkvWXE2wI0BVIo4+Xq4y6a4T5zrsywK12bIJHgOQB2IbNuwBrAjk/UK3uoo3ehQE62k5+x/aZAIerkEeguoPn413VfZhXd+MGcPV+npCKQJKrlEvwQcBiWn2rzaq3UQM0tVNZ1V8PgkA1o1rFoPKNGKCj7eQTtiqDsR4BrCXQK04bEh+jUWCUaDsPAJJ/whYAqImS8Re/ffkjR0sqAjGdhUGwK30W//n7r+ugOku6/QXJpIh8Dtec52nVLvnfWBNVxKqG6TwACMSmJZWgclfv50N3nrhJq9ZhptBewnPkyNX7I+0nDABwudmYMnVe6Wg7SQQbZ7ZM3FMw9CqSVyAfw4mSSkfbwz5OGEDIPIn7UMKJe2F/6h9+wnbZeKkjbgT4NV1o2RnVOn19nSm08+lCOylAEYa6CiT5hO3y23MEeBEeOobNLtKqNXe4dLSd/M6taxH5xUS4ALsHqtWdMgRWD8HS/FojDW4W6TwA7Kruw470cqae8KpTJAYAzGZtEZz6n129n3e1U317dupNvTfcHO2q7gOEZRjh6bR2AwwUNVpVDlRrOOF57S0NjsjIAVbdP5kl0KvCDNvbca6dD0bLFsGxbe309t5ktnXy+vyELePlVWDl1m8AMju/0hsCyY4tU9XgJU9KTZ3619VOHZAzc9WQ+7hM5AcsEP0JfjaV+YztPIAqAByoVrep93IzPMHIwOO6WctEfgMFZkZ/YRTsg2e32hnqlFF3DX8cAPCc5FdTudN0s5aO/IDA6C8sAkn2Qe2f6f2kVbuUKbSzxMsnEDfLfMtaJvIDZkd/y+B5jlW/1c6J3xv8ZNRdI11o5QAeh//OmnG1w9VImtzJ+Wlq51SAk6DyINa+CqxirHqC3uYSVzsdV6eO/MU7eC6bbpBIfo0iElw4Q+vjAuirGePbBqTs6tTQI7xoUGbm/6bptv6MkEgDgEko7N8E1dxLpxu4lFLyAIYhMIGuyZgWwXUEHvBi+Fc4krejIDDE9ecIAEAMQ26iv34DZNRdw2ynNrpxyqjWqQBFyFuI7M0rPB6NDQCCi3sacZ9Rd41IcoKuTpUBOQpqNykHf453bh7mq4C3qkSSExSI0VZVgJNb7SwcW7g6dWS6BL7qFElOcHBWd2EkBqi4OqWbl6lAt77VTm6wETLMBXB4fhhZTjCB55J5IlPyIlJztUNvGHm42qm72ukQqAPIGSr5mEBvOLwiPRnyUtKWDtOWYCOj2p88OctEl33lPy+M/GhskNr6PUxbAlUBk+FPlSbD6Y2cDTYvU7XwpzvhIHk17VAloqToKDvSOyR5FdX3SF7tSG/q3LTR4/FlhsPizN5FvosLEqBUIfLTSgWTjxAezrsgsZEh4CetvtUS0rNhGCfMhucJ6dnzOg+8Aw/wM7gkVQIlb5xMJe4hrAmk/L+7JDWNpt7LCqwciRwAe/zsb5Bo6Yrgmuhfh70mFxMTExMTExMTE/OD8h+ioyAKa2FoTQAAAABJRU5ErkJggg==";
        /// <summary>
        /// Base64 text for the dark counterpart, decoded and passed to the same button right after
        /// the light image.
        /// </summary>
        private const string QUICK_PAYMENT_DARK_IMAGE = "iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAYAAACqaXHeAAAAAXNSR0IArs4c6QAABR5JREFUeJztmk1y2lgUhc8RLmyq0ogdtDxJGk+arKDVK2iygrZXEGcWNDE9aOxZyAqMVxC8AtsraHsCHU/AO0DEVTYuw+kBmMggARJ/7oq+mfT0rt67ej/n3icgJiYmJiYmJiYmJibmB4TrbkAQt9dOrtvFH5JyAC0SOW+5hEtATZKXiQROX70uXUZ5z4tywF39o/UgvheRJ2iFqSuoSaGapD6nskfNWeu9CAeoUcy07x8+AdhdkMlKeiv5gdvF1rQH1+6A9tdCvtflMYnMIu1KaBkJ7aXfHFYnPbdWB7h15xiL++pBVMxsaS+ocC0OUKOYce86xyTzK3mfVDVTm3t+U2JjFQ0YZZWdBwCSefeuAwDvRsuM0RuSbEkNRaMhyZ7UGLfuzNF5nUA4jVKTZN6tOeWx+2OvkJoAfo7ykgFNktt+Be2vhbx6/BLFqKCLTPbQBgC37ihq42jonXdhHBsBwNyrse+6okYx0+vyOIpBCTcEz7/fwKkgN4qtXpfHahSHffRzQB7ATRTjg3q+q3r7vlMOu9UJujDQ+z2zU7LMbKn4dN/cKeUz2cMMgT0pXFtJZNr3neFUWMkucFf/aD3AaISrpRMzezh1i1SjmHHvO+cEfw1jPYnedip71PQbAQvnQcZ+mOcFXczSeQDgdrFlbm3aYUfCU5tW4gBRf4R5PgEVvdftr4W8Wy9Unq5b9cLZ7bUzDI64XWwRGlvhZ2nT0h1we+3kwgY2P2WPhgve7bWTU49fBAxtELQfH3HmXczSqc3KqJ1JELRur53c0h3Q7SLUnt8Pc6fXJ5Fp33UOnq7bd53Qkrr7KHv5U0DP4/hpkMh5v2wSvUrglkfut2rOP6164Qzkp/CNo23Mqfymqj9FEFXf7h+GXz2VPWpuJGg/0wHeLhA5ghPV56S2cQHKD5ig/qKoNgmtTfbeBiU23JpTFmWH3fr8MDC/8gMWrCdIZDoyvnhXei/mTmk/kz3MJRJ4K+hirncNhm8F0UfBDYBd0n+IzqPbJbRIlJPonUxKc7m1wn60NWAFSnAeBzxD+GzulAIFlVt3igAOgsqDWPouIOhqIXao4XRo1QsN91/nvbc8vZUshw2QBF0t3QEUZ87QfkcnNPQuaH4TtCCU3VphOCL6ahAT839+bVt+Roi4BBBCCj8LgqqtmtMk/dcnEXkAHgkc1tk6X/oISCTCfRWIz/J2JAIl7rg2UCjJndjg8h3w6nXpMkykNho4mdlSkcAexaFEFnQF6YM3RwAAEmceaRJuXr0uXfqlxGwAx/AEHyFoAtgb3RLdmlMG8T6gjh9/jXZuGqF3gcGu4jcCKojWeQzqjaW9kuyFClUBHLTrzszBzWBHCLUFPrXJbwS0AJhhjI1wQ46Hv/14nn+GMSSpahhGJf3L376Z4G/1j3YXPAgdC3g0RdAUiKoMA1XhIHXVJBjNuZ5Gt+qFMwBW2DxD34xcc2vTejokGZsCJM9JWoyGFSSJuV1sGUb0YzABvw1tgXaUzgOAYWDXe0K08qOxKFPBQ0VSJvLBio+cXsvZoFtzqmAYcbQAhFNzpzTmuJUkRUdJp5K7UY+4IiGcplNJ3+m35uPxuabDbEyJIl/GDxI9VCLvDgEIcg0Du9N+kFjLFPCSfnNYNbc2LUAnCzMqfDa3Nq1pnQdewAjw0v9JytgXkA+KAIPoH6CimmSv/L/7ScqP22sn132UDdAWZY0mQAVd9XMNOk9s8Dzqb3IxMTExMTExMTExPyj/AZH6ozchcD2NAAAAAElFTkSuQmCC";

        protected ILog Logger { get; private set; }
        /// <summary>
        /// Set at the start of LoadData and read by LoadTicketPrintTemplates, so it is null if that
        /// public method is called before LoadData.
        /// </summary>
        protected string LanguageCode { get; private set; }
        /// <summary>
        /// Supplies the image ids used for allergen and payment method styles, looked up by fixed
        /// keys such as "wheat" or "cash".
        /// </summary>
        protected IImageIdProvider Images { get; private set; }
        /// <summary>
        /// Read from UnitOfWork.CurrentSession on every access rather than stored, so it is only
        /// usable while the unit of work opened in LoadData is active.
        /// </summary>
        protected ISession Session { get { return UnitOfWork.CurrentSession; } }
        /// <summary>
        /// Assigned by the using statement in LoadData and disposed when that block ends, so
        /// derived loaders can only rely on it during LoadAdditionalData.
        /// </summary>
        protected DataLoaderEnvironment Environment { get; private set; }

        /// <summary>
        /// Source of the default VAT list saved by LoadVats; the first saved rate is expected to
        /// receive id 1 for the workplace's service charge.
        /// </summary>
        private readonly IDefaultVatProvider vatProvider;

        /// <summary>
        /// Stores the collaborators only; nothing touches the database until LoadData runs.
        /// </summary>
        public DefaultDataLoader(ILog logger, IDefaultVatProvider vatProvider, IImageIdProvider images)
        {
            this.vatProvider = vatProvider;
            Logger = logger;
            Images = images;
        }

        /// <summary>
        /// The whole seed is one transaction: if any step throws, Commit is never reached and
        /// disposing the transaction discards everything saved so far.
        /// </summary>
        public virtual void LoadData(HibernateSettings hibernateSettings, string languageCode)
        {
            // Must be set before the steps run, because LoadTicketPrintTemplates passes it to the
            // template builders.
            LanguageCode = languageCode;

            using (Environment = new DataLoaderEnvironment(hibernateSettings))
            using (UnitOfWork.Start(UnitOfWorkNestingOptions.CreateNewOrNestUnitOfWork))
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                //Those posting operations are safe so don't validate
                UnitOfWork.CurrentSession.FlushMode = FlushMode.Commit;

                // The company is created first because the workplace copies its name, web and
                // telephone and the ticket templates are built from it.
                var company = LoadCompany();
                LoadSystemsOfMeasurement();
                // VATs are saved before LoadWorkplace, which fetches the VAT with id 1; if the
                // provider returns no rates, Get returns null and the service charge gets a null
                // VAT.
                LoadVats();
                // The kitchen template must exist before LoadWorkplace, which takes the first
                // stored one.
                LoadKitchenPrintTemplate();

                // Session.Get<Vat>(1) depends on LoadVats having stored a row with identifier 1.
                LoadWorkplace(company, Session.Get<Vat>(1));
                LoadWarehouses();
                LoadTicketPrintTemplates(company);
                LoadPaymentMethods();
                LoadAllergens();
                // The button's permission is returned so LoadUserProfiles can grant it to the
                // power and regular profiles.
                var quickPaymentButton = LoadQuickPaymentButton();
                LoadUserProfiles(quickPaymentButton.Permission);
                // Runs after LoadUserProfiles because it looks up the single admin profile saved
                // there.
                LoadAdminUser();
                LoadGenericCustomer();
                LoadDefaultTimeFrames();
                LoadWebAdmin();
                LoadCouponTemplates();
                LoadTicketPreparationCount();

                // Extension point for derived loaders; it runs inside the same transaction, so its
                // data is committed or discarded together with the defaults.
                LoadAdditionalData();

                tx.Commit();
            }
        }

        /// <summary>
        /// Saves one system of measurement whose base unit is a single item, plus additional box
        /// units created with the counts 6, 12 and 24.
        /// </summary>
        private void LoadSystemsOfMeasurement()
        {
            Session.Save(
            new SystemOfMeasurement(Localize.Text(Const.DEFAULT_DATA_LOADER_UNITS_SOM),
                UnitOfMeasurement.Base(Localize.Text(Const.DEFAULT_DATA_LOADER_UNITS_SOM_UNIT)),
                UnitOfMeasurement.Additional(Localize.Text(Const.DEFAULT_DATA_LOADER_UNITS_SOM_BOX_OF_6), 6),
                UnitOfMeasurement.Additional(Localize.Text(Const.DEFAULT_DATA_LOADER_UNITS_SOM_BOX_OF_12), 12),
                UnitOfMeasurement.Additional(Localize.Text(Const.DEFAULT_DATA_LOADER_UNITS_SOM_BOX_OF_24), 24)
            ));
        }

        private void LoadCouponTemplates()
        {
            // Stores the coupon template produced by CouponPrintTemplate.CreateDefault without
            // changing it.
            Session.Save(CouponPrintTemplate.CreateDefault());
        }

        /// <summary>
        /// Creates the web admin record with a fixed language code, independent of the languageCode
        /// passed to LoadData.
        /// </summary>
        private void LoadWebAdmin()
        {
            var webAdmin = new WebAdmin
            {
                LanguageCode = "es"
            };

            Session.SaveAll(webAdmin);
        }

        /// <summary>
        /// Builds a warehouse at the same localized address used for the company, with its own
        /// purchase document series.
        /// </summary>
        private void LoadWarehouses()
        {
            var address = new Address(Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_STREET),
                Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_CITY), Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_REGION),
                Localize.Text(Const.DEFAULT_DATA_LOADER_ZIP_CODE));

            // Each series pairs a document type with a short code: PC for purchase orders, AC for
            // incoming delivery notes, FC for purchase invoices.
            var warehouse = new Warehouse(Localize.Text(Const.DEFAULT_DATA_LOADER_WAREHOUSE), address)
            {
                PurchaseOrderSerie = new Serie(DocumentType.PurchaseOrder, "PC"),
                IncomingDeliveryNoteSerie = new Serie(DocumentType.IncomingDeliveryNote, "AC"),
                PurchaseInvoiceSerie = new Serie(DocumentType.PurchaseInvoice, "FC")
            };

            // The three series are listed before the warehouse that references them, so the
            // referenced rows are saved first.
            Session.SaveAll(warehouse.PurchaseOrderSerie, warehouse.IncomingDeliveryNoteSerie, warehouse.PurchaseInvoiceSerie, warehouse);
        }

        /// <summary>
        /// Saves fourteen allergens, each with a localized name and an image id looked up by a
        /// fixed key; the key strings must match what Images.ForAllergen recognizes.
        /// </summary>
        private void LoadAllergens()
        {
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_CEREALS_ALLERGEN), Images.ForAllergen("wheat")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_CRUSTACEANS_ALLERGEN), Images.ForAllergen("crustacean")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_EGGS_ALLERGEN), Images.ForAllergen("eggs")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_FISH_ALLERGEN), Images.ForAllergen("fish")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_PEANUTS_ALLERGEN), Images.ForAllergen("peanut")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_SOY_ALLERGEN), Images.ForAllergen("soya")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_MILK_ALLERGEN), Images.ForAllergen("milk")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_TREE_NUTS_ALLERGEN), Images.ForAllergen("treenut")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_CELERY_ALLERGEN), Images.ForAllergen("celery")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_MUSTARD_ALLERGEN), Images.ForAllergen("mustard")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_SESAME_ALLERGEN), Images.ForAllergen("sesame")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_SULPHITE_ALLERGEN), Images.ForAllergen("sulphite")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_LUPINS_ALLERGEN), Images.ForAllergen("lupin")));
            Session.Save(new Allergen(Localize.Text(Const.DEFAULT_DATA_LOADER_MOLLUSKS_ALLERGEN), Images.ForAllergen("molluscs")));
        }

        /// <summary>
        /// Creates one time frame group with four consecutive frames that together cover the whole
        /// day, each ending one minute before the next begins.
        /// </summary>
        private void LoadDefaultTimeFrames()
        {
            // Only the time of day matters in the DateTime values below; all of them share the
            // same date part.
            var defaultTimeFrame = new TimeFrameGroup(
                Localize.Text(Const.DEFAULT_DATA_LOADER_DEFAULT_TIME_FRAME));

            // Example: morning runs 06:00 to 12:59 and afternoon starts at 13:00. The night frame
            // starts at 20:30 and ends at 05:59, so its end time is earlier than its start and it
            // spans midnight.
            defaultTimeFrame.SetTimeFrames(new List<TimeFrame> {
                new TimeFrame(Localize.Text(Const.DEFAULT_DATA_LOADER_MORNING_TIME_FRAME), 
                              new DateTime(1900, 1, 1, 6, 0, 0),
                              new DateTime(1900, 1, 1, 12, 59, 0)), 
                new TimeFrame(Localize.Text(Const.DEFAULT_DATA_LOADER_AFTERNOON_TIME_FRAME), 
                              new DateTime(1900, 1, 1, 13, 0, 0),
                              new DateTime(1900, 1, 1, 16, 59, 0)), 
                new TimeFrame(Localize.Text(Const.DEFAULT_DATA_LOADER_EVENING_TIME_FRAME),
                              new DateTime(1900, 1, 1, 17, 0, 0),
                              new DateTime(1900, 1, 1, 20, 29, 0)),
                new TimeFrame(Localize.Text(Const.DEFAULT_DATA_LOADER_NIGHT_TIME_FRAME),
                              new DateTime(1900, 1, 1, 20, 30, 0),
                              new DateTime(1900, 1, 1, 5, 59, 0))});

            Session.Save(defaultTimeFrame);
        }
       
        /// <summary>
        /// Creates the generic customer with a localized name, a fixed tax code string and an
        /// address whose four parts are empty strings.
        /// </summary>
        private void LoadGenericCustomer()
        {
            var genericCustomer = new Customer(
                Localize.Text(Const.DEFAULT_DATA_LOADER_GENERIC_CUSTOMER),
                "00000000",
                new Address(string.Empty, string.Empty, string.Empty, string.Empty));

            // Gives this customer the integration services id 1 before it is saved.
            genericCustomer.SetIdFromIntegrationServices(1);

            Session.Save(genericCustomer);
        }

        /// <summary>
        /// Empty by default; override to seed more data after all the standard steps.
        /// </summary>
        protected virtual void LoadAdditionalData()
        {
        }

        /// <summary>
        /// Creates the POS permission and the direct payment action button that it guards, and
        /// returns the button so its permission can be assigned to profiles.
        /// </summary>
        private CustomActionButton LoadQuickPaymentButton()
        {
            // The localized action name is used both as the button name and inside the permission
            // name template.
            var doQuickPaymentActionName = Localize.Text(Web.DO_QUICK_PAYMENT_ACTION_BTN);
            var permission = new CustomPermission(Localize.Text(Msg.MSG_ACTION_BUTTON_PERMISSION_NAME, doQuickPaymentActionName), CustomPermissionApplicationType.Pos);
            // The permission is saved before the button that references it.
            Session.Save(permission);

            var doQuickPaymentAction = new CustomActionButton(doQuickPaymentActionName, CustomActionButton.BuildCommandForDirectPayment(1, false), Convert.FromBase64String(QUICK_PAYMENT_LIGHT_IMAGE), Convert.FromBase64String(QUICK_PAYMENT_DARK_IMAGE), false, CustomActionType.DirectPayment, permission);
            // Sets ActionId by reflection to a fixed GUID, so every database seeded this way gets
            // the same id for this button; if the property is renamed, GetProperty returns null
            // and this line throws.
            doQuickPaymentAction.GetType().GetProperty("ActionId").SetValue(doQuickPaymentAction, new Guid("{95A54825-0BCB-45a3-969E-4AA2F9EDD103}"), null);
            Session.Save(doQuickPaymentAction);

            return doQuickPaymentAction;
        }

        /// <summary>
        /// Saves the built-in admin profile plus a power user and a regular user profile; both
        /// custom profiles get the quick payment permission.
        /// </summary>
        private void LoadUserProfiles(CustomPermission doQuickPaymentPermission)
        {
            // LoadAdminUser later selects this profile with Single(x => x.IsAdmin), which throws
            // if the session returns none or more than one admin profile.
            Session.Save(new AdminProfile());

            var powerUserProfile = new CustomProfile(Localize.Text(Msg.MSG_POWER_USER_PROFILE));
            // The create/modify and delete user permissions are named after the profile by
            // formatting its name into localized templates, so the name must be set first.
            powerUserProfile.UserEditionPermission = new CustomPermission(Localize.Text(Const.ENUM_PERMISSION_USER_CREATE_OR_MODIFY_FOR_PROFILE, powerUserProfile.Name), CustomPermissionApplicationType.Admin);
            powerUserProfile.UserDeletionPermission = new CustomPermission(Localize.Text(Const.ENUM_PERMISSION_USER_DELETE_FOR_PROFILE, powerUserProfile.Name), CustomPermissionApplicationType.Admin);
            // The power user profile takes its permission set from
            // PermissionHelper.GetPowerUserPermissions, while the regular profile below uses
            // GetRegularUserPermissions.
            powerUserProfile.SetPermissions(PermissionHelper.GetPowerUserPermissions());
            powerUserProfile.SetCustomPermissions(doQuickPaymentPermission.AsArray());
            // Both permissions are saved before the profile that references them.
            Session.SaveAll(powerUserProfile.UserDeletionPermission, powerUserProfile.UserEditionPermission, powerUserProfile);

            var regularUserProfile = new CustomProfile(Localize.Text(Msg.MSG_REGULAR_USER_PROFILE));
            regularUserProfile.UserEditionPermission = new CustomPermission(Localize.Text(Const.ENUM_PERMISSION_USER_CREATE_OR_MODIFY_FOR_PROFILE, regularUserProfile.Name), CustomPermissionApplicationType.Admin);
            regularUserProfile.UserDeletionPermission = new CustomPermission(Localize.Text(Const.ENUM_PERMISSION_USER_DELETE_FOR_PROFILE, regularUserProfile.Name), CustomPermissionApplicationType.Admin);
            regularUserProfile.SetPermissions(PermissionHelper.GetRegularUserPermissions());
            regularUserProfile.SetCustomPermissions(doQuickPaymentPermission.AsArray());
            // Same save order as for the power user profile: the two permissions first, then the
            // profile.
            Session.SaveAll(regularUserProfile.UserDeletionPermission, regularUserProfile.UserEditionPermission, regularUserProfile);
        }

        /// <summary>
        /// Builds the single workplace from the company data, with twelve document series, the
        /// kitchen template, service charge settings and its hub and notification companions.
        /// </summary>
        private void LoadWorkplace(Company company, Vat serviceChargeVat)
        {
            // Takes the first stored kitchen template; First throws if the list is empty, so
            // LoadKitchenPrintTemplate must run before this.
            var kitchenPrintTemplate = Session.List<KitchenPrintTemplate>().First();

            // Regular series use short codes (T, F, A, TD, FD, P); each training series uses the
            // same code with an L prefix, for example TD becomes LTD, and sets IsForTraining.
            var workplace = new Workplace
            {
                Name = company.FiscalName,
                ConnectionToken = "0123456789ABCDEF",
                Web = company.Web,
                Telephone = company.Telephone,
                Manager = "",
                Email = company.Web,
                BasicInvoiceSerie = new Serie(DocumentType.BasicInvoice, "T"),
                StandardInvoiceSerie = new Serie(DocumentType.StandardInvoice, "F"),
                DeliveryNoteSerie = new Serie(DocumentType.DeliveryNote, "A"),
                BasicRefundSerie = new Serie(DocumentType.BasicRefund, "TD"),
                StandardRefundSerie = new Serie(DocumentType.StandardRefund, "FD"),
                SalesOrderSerie = new Serie(DocumentType.SalesOrder, "P"),

                TrainingBasicInvoiceSerie = new Serie(DocumentType.BasicInvoice, "LT") { IsForTraining = true },
                TrainingStandardInvoiceSerie = new Serie(DocumentType.StandardInvoice, "LF") { IsForTraining = true },
                TrainingDeliveryNoteSerie = new Serie(DocumentType.DeliveryNote, "LA") { IsForTraining = true },
                TrainingBasicRefundSerie = new Serie(DocumentType.BasicRefund, "LTD") { IsForTraining = true },
                TrainingStandardRefundSerie = new Serie(DocumentType.StandardRefund, "LFD") { IsForTraining = true },
                TrainingSalesOrderSerie = new Serie(DocumentType.SalesOrder, "LP") { IsForTraining = true },

                KitchenPrintTemplate = kitchenPrintTemplate,
                ServiceChargeSettings = new ServiceChargeSettings(0, serviceChargeVat, TicketType.VatIncluded, false),
                SmartMenuPaymentSettings = new SmartMenuPaymentSettings(null, null, null, null, null, null)
            };

            // These four objects are created from the workplace and saved in the same batch right
            // after it.
            var dynamicSettings = new HubComms(workplace);
            var clientDynamicSettings = new HubClientComms(workplace);
            var hubUpdate = new WorkplaceUpdate(workplace);
            var notificationSettings = new WorkplaceEmailSettings(workplace);
            // All twelve series are listed before the workplace that references them, and the
            // objects built from the workplace come after it.
            Session.SaveAll(workplace.BasicInvoiceSerie, 
                            workplace.StandardInvoiceSerie, 
                            workplace.DeliveryNoteSerie, 
                            workplace.BasicRefundSerie,
                            workplace.StandardRefundSerie, 
                            workplace.SalesOrderSerie,

                            workplace.TrainingBasicInvoiceSerie,
                            workplace.TrainingStandardInvoiceSerie,
                            workplace.TrainingDeliveryNoteSerie,
                            workplace.TrainingBasicRefundSerie,
                            workplace.TrainingStandardRefundSerie,
                            workplace.TrainingSalesOrderSerie,

                            workplace, dynamicSettings, clientDynamicSettings, hubUpdate, notificationSettings);
        }

        /// <summary>
        /// Saves two payment methods whose flags differ: cash accepts overpayment, gives change,
        /// counts in the balance and opens the drawer, while card does none of these but registers
        /// tips and is also valid for phone orders.
        /// </summary>
        private void LoadPaymentMethods()
        {
            // Cash is valid for purchases and sales but not for phone orders; its style uses the
            // same localized name and an empty color.
            var cashMethod = new PaymentMethod(Localize.Text(Const.DEFAULT_DATA_LOADER_PAYMENT_METHOD_CASH))
            {
                AllowOverPaid = true,
                GiveChange = true,
                IncludeInBalance = true,
                OpenCashDrawer = true,
                RegisterTip = false,
                IsValidForPurchase = true,
                IsValidForSale = true, 
                IsValidForPhoneOrder = false,
                Style = new Style(Localize.Text(Const.DEFAULT_DATA_LOADER_PAYMENT_METHOD_CASH), System.Drawing.Color.Empty, Images.ForPaymentMethod("cash"))
            };

            var bankCard = new PaymentMethod(Localize.Text(Const.DEFAULT_DATA_LOADER_PAYMENT_METHOD_CARD))
            {
                AllowOverPaid = false,
                GiveChange = false,
                IncludeInBalance = false,
                OpenCashDrawer = false,
                RegisterTip = true,
                IsValidForPurchase = true,
                IsValidForSale = true, 
                IsValidForPhoneOrder = true,
                Style = new Style(Localize.Text(Const.DEFAULT_DATA_LOADER_PAYMENT_METHOD_CARD), System.Drawing.Color.Empty, Images.ForPaymentMethod("credit_card"))
            };

            Session.Save(cashMethod);
            Session.Save(bankCard);
        }

        /// <summary>
        /// Creates the company with id 1 from localized texts and an address built from the same
        /// keys used by the warehouse; the final constructor argument is an empty string.
        /// </summary>
        private Company LoadCompany()
        {
            var address = new Address(Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_STREET),
                Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_CITY),
                Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_REGION),
                Localize.Text(Const.DEFAULT_DATA_LOADER_ZIP_CODE));

            Company company = new Company(1,
                Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_CIF), Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_FISCAL_NAME),
                Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_BUSINESS_NAME), 
                Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_WEB),
                Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_EMAIL), 
                Localize.Text(Const.DEFAULT_DATA_LOADER_COMPANY_PHONE), address, string.Empty);

            Session.Save(company);
            // The log entry is written before the commit, so it also appears when the transaction
            // is later discarded.
            Logger.Info("Añadida empresa");
            return company;
        }

        /// <summary>
        /// Creates the administrator user with a white back color and the admin profile; Single
        /// throws unless exactly one stored profile has IsAdmin set.
        /// </summary>
        private void LoadAdminUser()
        {
            User adminUser = new User(Localize.Text(Const.DEFAULT_DATA_LOADER_ADMIN_USER), "123")
            {
                Style = { BackColor = System.Drawing.Color.White },
                Profile = Session.List<UserProfile>().Single(x => x.IsAdmin)
            };
            Session.Save(adminUser);

            Logger.Info("Añadido usuario de administración");
        }

        /// <summary>
        /// Saves every VAT from the provider in the order returned and logs each one; an empty list
        /// saves nothing.
        /// </summary>
        private void LoadVats()
        {
            var vats = vatProvider.GetDefaultVats();
            foreach (var vat in vats)
            {
                Session.Save(vat);
                Logger.Info(string.Format("Almacenado vat: {0}", vat));
            }
        }

        /// <summary>
        /// Saves an ESC/POS and an RDL ticket template, both built from the company and the current
        /// LanguageCode.
        /// </summary>
        public void LoadTicketPrintTemplates(Company company)
        {
            Session.Save(DefaultPrintTemplates.CreateDefaultEscPosTemplate(company, LanguageCode));
            Session.Save(DefaultPrintTemplates.CreateDefaultRdlTemplate(company, LanguageCode));
        }

        /// <summary>
        /// Creates the one kitchen template that LoadWorkplace later picks up: 42 columns, lines
        /// laid out as on the ticket, default split mode, and no order id, PLU codes or sorting by
        /// family.
        /// </summary>
        private void LoadKitchenPrintTemplate()
        {
            var kitchenTemplate = new KitchenPrintTemplate
            {
                Name = Localize.Text(Const.DEFAULT_DATA_LOADER_KITCHEN_PRINT_TEMPLATE_NAME),
                ShowOrderId = false,
                ShowPLUCodes = false,
                SortProductsByFamily = false,
                SplitMode = KitchenTemplateSplitPreparationMode.ByDefault,
                LineMode = KitchenTemplateLineMode.AsTicket,
                Width = KitchenTemplateWidth.Columns42
            };

            Session.Save(kitchenTemplate);
        }

        /// <summary>
        /// Stores one preparation counter created from the two named constants below, starting at
        /// zero.
        /// </summary>
        private void LoadTicketPreparationCount()
        {
            const int firstUser = 1;
            const int initialValue = 0;

            Session.Save(new PreparationCounter(firstUser, initialValue));

            Logger.Info("Añadida contador de orden de preparacion");
        }
    }
}
