/*
 * Imports users row by row. Each row is matched by name to a non-deleted user, or a new user is
 * created, and the named profile is assigned; that profile must already exist. Most optional
 * fields are applied only when the row supplies them, so blank cells keep the stored values. The
 * address, the company clocking flag and the auto clock-out limit are recomputed on every row. The
 * session is flushed after each user, so an unknown profile in a later row leaves earlier users
 * already flushed.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using System.Drawing;
using static CALVILIO.Common.Extensions.StringExtensions;
using static System.String;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class UserImporter : IImporter
{
    private readonly IUserProfileRepository userProfileRepository;
    private readonly ILanguageNameConverter languageNameConverter;
    private readonly IImageImporter imageImporter;

    public UserImporter(IUserProfileRepository userProfileRepository, ILanguageNameConverter languageNameConverter, IImageImporter imageImporter)
    {
        this.userProfileRepository = userProfileRepository;
        this.languageNameConverter = languageNameConverter;
        this.imageImporter = imageImporter;
    }

    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        // Profiles are loaded once and matched by exact name for every row.
        var profiles = userProfileRepository.FindAll();
        foreach (var row in data.GetUsers())
        {
            tracker.DescribeCurrentItemInProgress("Usuario: {0}", row.Name);

            var newProfile = profiles.FirstOrDefault(profile => profile.Name == row.Profile);
            if (newProfile == null)
                throw new ArgumentException($"No existe el perfil {row.Profile}");

            var user = GetOrCreateUser(row, newProfile);

            SetIfNotEmpty(row.FullName, x => user.FullName = x);

            SetIfNotEmpty(row.Password, x => user.Password = x);
            SetIfNotEmpty(row.SmartphonePassword, x => user.SmartphonePassword = x);
            SetIfNotEmpty(row.WebAdminPassword, x => user.WebAdminPassword = x);

            SetIfNotEmpty(row.CardNumber, x => user.CardNumber = x);
            SetIfNotEmpty(row.CardNumber2, x => user.CardNumber2 = x);
            SetIfNotEmpty(row.Language, x => user.LanguageCode = languageNameConverter.GetCode(x));

            // The address is rebuilt from the row alone. Any part the row lacks becomes empty and
            // replaces what the user had, even when the row has no address fields at all.
            var street = Empty;
            var city = Empty;
            var region = Empty;
            var zipCode = Empty;
            SetIfNotEmpty(row.Street, x => street = x);
            SetIfNotEmpty(row.City, x => city = x);
            SetIfNotEmpty(row.Region, x => region = x);
            SetIfNotEmpty(row.ZipCode, x => zipCode = x);
            user.Address = new(street, city, region, zipCode);

            SetIfNotEmpty(row.SocialSecurityNumber, x => user.SocialSecurityNumber = x);
            SetIfNotEmpty(row.NIF, x => user.Nif = x);

            SetIfNotEmpty(row.Telephone, x => user.Telephone = x);
            SetIfNotEmpty(row.Email, x => user.Email = x);

            // Colour and image are applied only when the row flags them; the image is set on the
            // user's style through the image importer.
            SetIfNotEmpty(row.StyleText, x => user.Style.Text = x);
            if (row.HasColor)
                user.Style.BackColor = row.Color;
            if (row.HasImage)
                imageImporter.SetImage(user.Style, row.ImageFile);

            // The nullable flags and the priority are written only when the row has a value; a
            // null leaves the current setting.
            Update(row.ShowInPos, x => user.ShowInPos = x);
            Update(row.ShowInClockings, x => user.ShowInClockings = x);
            Update(row.Priority, x => user.Priority = x);
            Update(row.IsDeliveryPerson, x => user.IsDeliveryPerson = x);

            SetIfNotEmpty(row.CompanyName, x => user.CompanyInfo.Name = x);
            SetIfNotEmpty(row.CompanyCif, x => user.CompanyInfo.Cif = x);
            SetIfNotEmpty(row.CompanyCCC, x => user.CompanyInfo.CCC = x);
            // Recomputed from the merged company values, so company data already stored keeps this
            // flag on even when the row has none.
            user.CompanyInfo.UseInClockingReports = !user.CompanyInfo.IsEmpty();

            // Unlike most other fields, the auto clock-out limit is cleared when the row does not
            // provide one.
            user.AutoClockOutMaxWorkedHours = row.HasAutoClockMaxHours ? row.AutoClockOutMaxHours : null;

            UnitOfWork.CurrentSession.Flush();
        }
    }

    /// <summary>
    /// Unwraps the nullable and calls the setter only when a value is present.
    /// </summary>
    private void Update<T>(T? maybeValue,Action<T> toUpdate) where T : struct
    {
        if(maybeValue is { } value)
            toUpdate(value);
    }

    /// <summary>
    /// Both null and empty strings are skipped; whitespace is not, so a single space overwrites the
    /// stored value.
    /// </summary>
    private static void SetIfNotEmpty(string? value, Action<string> setValue)
    {
        if (!IsNullOrEmpty(value))
            setValue(value);
    }

    /// <summary>
    /// An existing user only has its profile replaced. Otherwise a new user is created with that
    /// profile and saved in the current session before the caller sets its fields.
    /// </summary>
    private static User GetOrCreateUser(UserRow row, UserProfile newProfile)
    {
        var user = UnitOfWork.CurrentSession.Query<User>().FirstOrDefault(x => x.Name == row.Name && x.DeletionDate == null);
        if (user != null)
        {
            user.Profile = newProfile;
            return user;
        }

        user = new User(row.Name)
        {
            Profile = newProfile,
        };
        UnitOfWork.CurrentSession.Save(user);
        return user;
    }
}
