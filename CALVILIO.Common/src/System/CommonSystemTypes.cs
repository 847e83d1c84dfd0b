/*
 * Declares contracts for starting and killing processes, reading and writing Windows registry
 * values, a keyed cache and file-system operations. Only signatures are given here, so every
 * behaviour, including errors and timeouts, depends on the implementation used.
 */
using System;
using Microsoft.Win32;

namespace CALVILIO.Common.System
{
    public interface IProcessManager
    {
        /// <summary>
        /// arguments defaults to an empty string, so a program can be started with its file name
        /// alone.
        /// </summary>
        void Run(string fileName, string arguments = "");
        void RunElevated(string fileName, string arguments = "");
        /// <summary>
        /// The waiting variants take arguments and a TimeSpan timeout, with no defaults.
        /// </summary>
        void RunAndWait(string fileName, string arguments, TimeSpan timeout);
        void RunElevatedAndWait(string fileName, string arguments, TimeSpan timeout);
        bool Kill(string processName);
    }

    public interface IWindowsRegistry
    {
        object GetValue(string keyName, string valueName, object defaultValue);
        /// <summary>
        /// valueKind uses RegistryValueKind from Microsoft.Win32 to choose the stored registry
        /// type, such as String or DWord.
        /// </summary>
        void SetValue(string keyName, string valueName, object value, RegistryValueKind valueKind);
    }

    public interface ICache<TKey, TValue>
    {
        /// <summary>
        /// The factory create is given the key being looked up.
        /// </summary>
        TValue Get(TKey key, Func<TKey, TValue> create);
        void Remove(TKey key);
    }

    public interface IFileSystem
    {
        bool ExistsFile(string fileName);

        void DeleteFile(string fileName);

        void CopyFile(string source, string target, bool overwrite);

        bool ExistsFolder(string folder);

        void EnsureFolderExists(string folder);

        void MoveFile(string source, string target, bool overwrite);

        void WriteAllBytes(string fileName, byte[] content);

        byte[] ReadAllBytes(string fileName);

        void WriteAllText(string fileName, string text);

        string ReadAllText(string fileName);

        string[] ReadAllLines(string fileName);

        void WriteAllLines(string fileName, string[] lines);

        string[] GetDirectoryFiles(string directory);

        string[] GetDirectoryFiles(string directory, string searchPattern);

        string[] GetDirectories(string path);

        string[] GetDirectories(string path, string searchPattern);
    }
}
