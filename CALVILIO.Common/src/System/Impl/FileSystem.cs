/*
 * Wraps System.IO file and folder operations behind IFileSystem so code using it can run without
 * the disk. Most members forward directly to File or Directory and keep their exceptions. Text
 * writing differs by method: WriteAllLines writes UTF-8 through StreamWriter with Encoding.UTF8,
 * while WriteAllText uses File.CreateText.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using CALVILIO.Common.Extensions;

namespace CALVILIO.Common.System.Impl
{
    public class FileSystem : IFileSystem
    {
        public bool ExistsFile(string fileName)
        {
            return File.Exists(fileName);
        }

        public void DeleteFile(string fileName)
        {
            File.Delete(fileName);
        }

        /// <summary>
        /// With overwrite false an existing target makes File.Copy throw IOException.
        /// </summary>
        public void CopyFile(string source, string target, bool overwrite)
        {
            File.Copy(source, target, overwrite);
        }

        public bool ExistsFolder(string folder)
        {
            return Directory.Exists(folder);
        }

        public string[] GetDirectories(string path)
        {
            return Directory.GetDirectories(path);
        }

        public string[] GetDirectories(string path, string searchPattern)
        {
            return Directory.GetDirectories(path, searchPattern);
        }

        /// <summary>
        /// CreateDirectory also creates any missing parent folders.
        /// </summary>
        public void EnsureFolderExists(string folder)
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
        }

        /// <summary>
        /// Moves by copying then deleting, which lets overwrite replace an existing target; if the
        /// copy throws, the source is left in place.
        /// </summary>
        public void MoveFile(string source, string target, bool overwrite)
        {
            File.Copy(source, target, overwrite);
            File.Delete(source);
        }

        /// <summary>
        /// File.Create truncates an existing file, so old content longer than the new bytes does
        /// not survive.
        /// </summary>
        public void WriteAllBytes(string fileName, byte[] content)
        {
            using (FileStream fs = File.Create(fileName))
            {
                fs.Write(content, 0, content.Length);
            }
        }

        public byte[] ReadAllBytes(string fileName)
        {
            // FileShare.Read lets other readers open the file while it is being read.
            using (FileStream fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Inicializa un buffer del tamaño del fichero
                byte[] buffer = new byte[fs.Length];
                int offset = 0;
                int bytesLeft = buffer.Length;

                while (offset < buffer.Length)
                {
                    // Read may return fewer bytes than asked, so the loop asks for the remainder
                    // each time: for a 10-byte file a first read of 6 leads to a request for 4 at
                    // offset 6.
                    offset += fs.Read(buffer, offset, bytesLeft - offset);
                }

                return buffer;
            }
        }

        public string[] ReadAllLines(string fileName)
        {
            using (StreamReader sr = File.OpenText(fileName))
            {
                List<string> lines = new List<string>();
                string s;
                // ReadLine drops line terminators, so the returned lines hold text only.
                while ((s = sr.ReadLine()) != null)
                {
                    lines.Add(s);
                }
                return lines.ToArray();
            }
        }

        public void WriteAllLines(string fileName, string[] lines)
        {
            // Encoding.UTF8 writes a byte-order mark at the start; false replaces any existing
            // file.
            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                // WriteLine adds a newline after every line, including the last.
                lines.Each(writer.WriteLine);
            }
        }

        public void WriteAllText(string fileName, string text)
        {
            // File.CreateText writes UTF-8 and overwrites any existing file.
            using (StreamWriter writer = File.CreateText(fileName))
            {
                writer.Write(text);
            }
        }

        public string ReadAllText(string fileName)
        {
            // OpenText reads as UTF-8; the whole file is loaded into one string.
            using (StreamReader reader = File.OpenText(fileName))
            {
                return reader.ReadToEnd();
            }
        }

        public string[] GetDirectoryFiles(string directory)
        {
            return Directory.GetFiles(directory);
        }

        public string[] GetDirectoryFiles(string directory, string searchPattern)
        {
            return Directory.GetFiles(directory, searchPattern);
        }
    }
}
