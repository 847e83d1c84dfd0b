/*
 * Brings a database schema up to the newest migration type found in the Migration assembly. Update
 * compares the stored DB version with the highest migration version. It then runs every migration
 * newer than the stored one in ascending version order, each in its own gateway transaction.
 * Afterwards it rebuilds all views and functions and deletes permission rows whose values
 * PermissionHelper no longer returns. Versions are parsed from migration type names, and the
 * stored version is read and written through IDBContext.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

namespace CALVILIO.POS.Infrastructure.DB.Impl;

public class DBUpdater : IDBUpdater
{
    private readonly IDBGateway gateway;
    private readonly Action<string> report;

    public DBUpdater(IDBGateway gateway, Action<string> report)
    {
        this.report = report;    
        this.gateway = gateway;
    }


    public void Update()
    {
        var maxMigrationVersion = GetMaxMigrationVersion();
        var dbVersion = GetDBVersion();

        // A database newer than every known migration stops the update; for example, a DB at 2.1.0
        // against a highest migration of 2.0.3 throws.
        if (maxMigrationVersion < GetDBVersion())
            throw new ApplicationException(
                Localize.Text(Res.Msg.MGS_APPLYING_MIGRATION_OVER_MODERN_BD, dbVersion, maxMigrationVersion));

        // When AuditEvent has a DeletionDate column, the stored version is set to 0.0.0 so that
        // every migration counts as pending; each migration's HasBeenApplied check then decides
        // whether its change runs.
        if (MustApplyAllMigrations())
            gateway.Execute(db => db.SetDBVersion("0.0.0"));

        var toBeApplied = GetPendingMigrations().ToArray();

        for (var i = 0; i < toBeApplied.Length; i++)
        {
            var version = GetVersionFromMigration(toBeApplied[i]);

            report.Invoke(Localize.Text(Res.Msg.MGS_APPLYING_MIGRATION, version, i + 1, toBeApplied.Length));

            // Migrations are created through a parameterless constructor, and each Up commits on
            // its own. A failure therefore leaves earlier migrations applied and the stored
            // version at the last one that finished.
            var instance = (Migration)Activator.CreateInstance(toBeApplied[i])!;

            instance.Up(gateway);
        }

        // Views and functions are dropped and recreated only after at least one migration has run,
        // and each group runs in a separate transaction.
        if (toBeApplied.Any())
        {
            gateway.Execute(RecreateViews);
            gateway.Execute(RecreateFunctions);
            gateway.Execute(RemoveUnusedPermissions);

            AfterMigrationsApplied();            
        }
    }

    private void RemoveUnusedPermissions(IDBContext db)
    {
        db.ExecuteNonQuery(CreateRemoveUnusedPermissionsQuery());        
    }

    /// <summary>
    /// The query is built from the integer values PermissionHelper returns, for example "delete
    /// from ProfilePermission where Permission not in (1,2,5)".
    /// </summary>
    public static string CreateRemoveUnusedPermissionsQuery()
    {
        return "delete from ProfilePermission where Permission not in ({0})".F(
            string.Join(",", PermissionHelper.GetPermissions().Cast<int>().Select(x => x.ToString()).ToArray()));
    }


    protected virtual void AfterMigrationsApplied()
    {
    }
    
    private IEnumerable<Type> GetPendingMigrations()
    {
        var dbVersion = GetDBVersion();
        
        // Version compares component by component, so 0.10.0 counts as newer than 0.9.2.
        return GetMigrations()
            .Where(x => GetVersionFromMigration(x) > dbVersion)            
            .OrderBy(GetVersionFromMigration);

    }

	private IEnumerable<Type> GetMigrations()
    {
        var migration = typeof(Migration);
        
        return migration.Assembly.GetTypes().Where(t => CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<Migration>(t) && !t.IsAbstract);
    }

    /// <summary>
    /// The versions are sorted ascending and the last is taken; Last throws if the assembly holds
    /// no concrete Migration subclass.
    /// </summary>
    public Version GetMaxMigrationVersion()
    {
        return GetMigrations()
            .Select(GetVersionFromMigration)
            .OrderBy(x=>x)
            .Last();
    }

    public void SetVersionToEmptyDB()
    {
        // ToString(3) writes major.minor.build, for example 1.4.5, so an empty database is marked
        // as already at the newest migration.
        gateway.Execute(db => db.SetDBVersion(GetMaxMigrationVersion().ToString(3)));
    }

    /// <summary>
    /// A type named Migration_1_4_5 becomes 1.4.5; a name that Version cannot parse after the
    /// replacements makes the constructor throw.
    /// </summary>
    public static Version GetVersionFromMigration(Type migration)
    {
        var versionPart = migration.Name.Replace("Migration_", "").Replace("_", ".");

        return new Version(versionPart);
    }

    public Version GetDBVersion()
    {
        string? dbVersion = null;
        // The lambda writes the captured variable inside the gateway's transaction, and the string
        // is parsed after that transaction commits.
        gateway.Execute(db => dbVersion = db.GetDBVersion());

        return new Version(dbVersion);
    }

    private bool MustApplyAllMigrations()
    {
        var migration_1_4_5_was_not_applied = false;
        gateway.Execute(db => migration_1_4_5_was_not_applied = db.ExistsColumn("AuditEvent", "DeletionDate"));
        return migration_1_4_5_was_not_applied;
    }

    void RecreateViews(IDBContext db)
    {
        DropExistingViews(db);
        CreateNewViews(db);
    }

    void RecreateFunctions(IDBContext db)
    {        
        DropExistingFunctions(db);
        CreateNewFunctions(db);
    }

    void CreateNewViews(IDBContext db)
    {
        var desired = DatabaseObjectDefinitionProvider.LoadDefinedViews();

        foreach (var definition in desired)
        {
            db.ExecuteNonQuery(definition.Command);
        }        
    }

    void CreateNewFunctions(IDBContext db)
    {        
        var desired = DatabaseObjectDefinitionProvider.LoadDefinedFunctions();
                
        foreach (var definition in desired)
        {
            db.ExecuteNonQuery(definition.Command);
        }
    }

    void DropExistingViews(IDBContext db)
    {        
        // ToArray finishes reading the list before any drop runs on the same context.
        var existingViews = db.GetAllViews().ToArray();

        foreach (var view in existingViews)
        {            
            db.DropView(view);
        }                
    }

    void DropExistingFunctions(IDBContext db)
    {
        var existingFunctions = db.GetAllFunctions().ToArray();

        foreach (var fn in existingFunctions)
        {
            db.DropFunction(fn);
        }
    }
}
