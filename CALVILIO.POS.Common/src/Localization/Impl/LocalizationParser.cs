/*
 * Reads a UTF-8 text file of key=value lines into LocalizableString objects, skipping blank lines
 * and lines starting with '#'. Any failure, from a missing file to one malformed line, aborts the
 * whole load with an ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CALVILIO.POS.Common.Localization.Impl
{
    public class LocalizationParser : ILocalizationParser
    {
        public IEnumerable<LocalizableString> ParseFile(string fileName)
        {
            List<LocalizableString> res = new List<LocalizableString>();
            try
            {
                using (var sr = new StreamReader(fileName, Encoding.UTF8))
                {
                    string currentLine;
                    int index = 0;
                    while ((currentLine = sr.ReadLine()) != null)
                    {
                        if (currentLine.Length > 0 && !currentLine.StartsWith("#"))
                        {
                            res.Add(Parse(currentLine, ++index));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"No se ha podido cargar el fichero de idioma {fileName}. Asegúrese de que el" +
                                            $" fichero existe en la carpeta de idiomas y de que el formato es correcto. Si ya no" +
                                            $" desea usar este idioma, deberá cambiar la configuración de los " +
                                            $"dispositivos y usuarios que lo tuvieran asignado como idioma por defecto.", ex);
            }
            return res;
        }

        public static LocalizableString Parse(string line, int lineIndex)
        {
            try
            {
                // Splits at the first '=', so "A=b=c" gives key "A" and text "b=c". With no '=',
                // idx is -1 and Substring throws, which surfaces as the wrapped error below.
                int idx = line.IndexOf("=");
                string id = line.Substring(0, idx);

                if (id.Length == 0) 
                {
                    throw new Exception("Key cannot be empty");
                }
                
                // Replaces the literal two-character sequences backslash-t and
                // backslash-r-backslash-n with a real tab and newline. Neither key nor text is
                // trimmed, so "A = b" yields key "A " and text " b".
                string txt = line.Substring(idx + 1, line.Length - idx - 1)
                    .Replace(@"\r\n", Environment.NewLine)
                    .Replace(@"\t", "\t")
                    ;
                return new LocalizableString(id,
                    // Use string.Empty on empty strings to prevent defaults to Id.
                    txt.Trim() == string.Empty ? string.Empty : txt);
            }
            catch (Exception ex)
            {
                throw new ArgumentException($"No se puede parsear la línea {lineIndex} '{line}'", ex);
            }
        }
    }
}
