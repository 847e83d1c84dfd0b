/*
 * Exposes application, machine, user and OS details, along with admin and write permissions on the
 * application location. It also sets the system UTC time and tries to restart the process as admin
 * after asking a question.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface ISystemEnvironment
    {
        string ApplicationName { get; }

        string ProductName { get; }

        string ApplicationVersion { get; }
        
        string MachineName { get; }
        
        string UserName { get; }

        string UserDomainName { get; }

        string ApplicationLocation { get; }

        int OSVersion { get; }

        bool IsCurrentUserInAdminRole { get; }

        bool CanWriteToAppLocation { get; }

        void SetUTCTime(DateTime utcTime);

        void TryRestartCurrentProcessAsAdmin(string questionMessage);
    }
}
