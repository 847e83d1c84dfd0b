/*
 * An immutable pair holding the version string and the change log text read back from a
 * pending-upgrade notice. The change log may be empty.
 */
namespace CALVILIO.POS.Infrastructure.Update
{
    public class PendingUpgrade
    {
        private readonly string version;
        private readonly string changeLogContent;

        public PendingUpgrade(string version, string changeLogContent)
        {
            this.version = version;
            this.changeLogContent = changeLogContent;
        }

        public string Version => version;

        public string ChangeLogContent => changeLogContent;
    }
}
