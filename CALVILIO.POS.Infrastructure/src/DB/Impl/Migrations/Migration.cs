/*
 * Base for one schema step, where the text after the type name's first underscore gives the step's
 * version. Up(gateway) runs in a single transaction in which the subclass's HasBeenApplied check
 * guards its Up(db) change. The version is recorded whether or not the change ran, so a change
 * that is already present still advances the stored version.
 */
using log4net;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public abstract class Migration
{
    private readonly ILog logger = LogManager.GetLogger(typeof (Migration));

    protected abstract bool HasBeenApplied(IDBContext db);

    protected abstract void Up(IDBContext db);

    public void Up(IDBGateway gateway)
    {
        gateway.Execute(db =>
        {
            var version = GetVersionFromTypeName();

            if (!HasBeenApplied(db))
            {
                logger.InfoFormat("Aplicando migrador '{0}'", version);
                Up(db);
            }

            db.SetDBVersion(version);

            logger.InfoFormat("Migrador '{0}' aplicado", version);
        });
    }

    private string GetVersionFromTypeName()
    {
        // IndexOf finds the first underscore, so Migration_0_9_2 yields 0_9_2, which then becomes
        // 0.9.2.
        var lastIndexOfUnderScore = this.GetType().Name.IndexOf("_");

        return this.GetType().Name.Substring(lastIndexOfUnderScore + 1).Replace("_", ".");
    }
}
