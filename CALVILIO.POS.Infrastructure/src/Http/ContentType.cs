using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Infrastructure.Http
{
    /// <summary>
    /// The MIME type that the HTTP handlers answer with for a file extension, given with or
    /// without its leading dot and in any case. An unknown extension is sent as binary data.
    /// </summary>
    public static class ContentType
    {
        private static readonly IDictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "html", "text/html" },
            { "htm", "text/html" },
            { "css", "text/css" },
            { "js", "application/javascript" },
            { "json", "application/json" },
            { "map", "application/json" },
            { "xml", "text/xml" },
            { "txt", "text/plain" },
            { "png", "image/png" },
            { "jpg", "image/jpeg" },
            { "jpeg", "image/jpeg" },
            { "gif", "image/gif" },
            { "bmp", "image/bmp" },
            { "svg", "image/svg+xml" },
            { "ico", "image/x-icon" },
            { "woff", "font/woff" },
            { "woff2", "font/woff2" },
            { "ttf", "font/ttf" },
            { "eot", "application/vnd.ms-fontobject" },
            { "pdf", "application/pdf" },
            { "mp3", "audio/mpeg" },
            { "wav", "audio/wav" },
        };

        public static string FromExtension(string extension)
        {
            string type;
            return types.TryGetValue((extension ?? "").TrimStart('.'), out type) ? type : "application/octet-stream";
        }
    }
}
