/*
 * Persists the server's lifecycle state and a status message as two text files beside the
 * executing assembly, through the injected file system. Every read and write goes through SafeIO,
 * so an IOException is retried instead of being thrown at once. The setters and Is* queries hit
 * the state file on each call, and nothing is cached in memory.
 */
using System.IO;
using CALVILIO.Common.ExceptionHandling;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ServerState : IServerState
    {
        public const string REPORT_FILE = "server.message";
        public const string STATE_FILE = "server.state";
        public const int RETRIES = 20;
        public const int MS_BETWEEN_RETRIES = 500;

        public enum State
        {
            Stopped,
            Starting,
            Started
        }

        private readonly CALVILIO.Common.System.IFileSystem fileSystem;

        public ServerState(CALVILIO.Common.System.IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        private static string GetStateFileName()
        {
            return GetFileNameWithPath(STATE_FILE);
        }

        private static string GetMessageFileName()
        {
            return GetFileNameWithPath(REPORT_FILE);
        }

        protected static string GetFileNameWithPath(string fileNameWithoutPath)
        {
            // Both files resolve to the directory of the executing assembly's location, so every
            // instance running from that folder shares them.
            var assemblyPath =
                Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return Path.Combine(assemblyPath, fileNameWithoutPath);
        }

        private static void SafeIO(System.Action action)
        {
            // Only IOException is configured for retry, using RETRIES and MS_BETWEEN_RETRIES (20
            // times, 500 ms).
            Try
                .To(action, And.On<IOException>().Retry(RETRIES, MS_BETWEEN_RETRIES));
        }

        private static T SafeIO<T>(System.Func<T> func)
        {
            // The closure stores the value, so the generic overload reuses the Action-based retry
            // and returns what the last successful call produced.
            var result = default(T);
            SafeIO(() => { result = func(); });
            return result;
        }

        public void Stopped()
        {
            SetState(State.Stopped);
        }

        public void Starting()
        {
            SetState(State.Starting);
        }

        public void Started()
        {
            SetState(State.Started);
        }

        public bool IsStarted()
        {
            return GetState() == State.Started;
        }

        public bool IsStarting()
        {
            return GetState() == State.Starting;
        }

        public bool IsStopped()
        {
            return GetState() == State.Stopped;
        }

        private void SetState(State state)
        {
            SafeIO(() => fileSystem.WriteAllText(GetStateFileName(), state.ToString()));
        }

        private State GetState()
        {
            var state = SafeIO(() => fileSystem.ReadAllText(GetStateFileName()));

            // A null or empty read counts as Stopped.
            if (string.IsNullOrEmpty(state))
            {
                return State.Stopped;
            }

            // Parsing ignores case and matches the enum names that SetState writes; any other text
            // makes Enum.Parse throw ArgumentException.
            return (State)System.Enum.Parse(typeof(State), state, true);
        }

        public string GetMessage()
        {
            return SafeIO(() => fileSystem.ReadAllText(GetMessageFileName()));
        }

        public void SetMessage(string message)
        {
            SafeIO(() => fileSystem.WriteAllText(GetMessageFileName(), message));
        }
    }
}
