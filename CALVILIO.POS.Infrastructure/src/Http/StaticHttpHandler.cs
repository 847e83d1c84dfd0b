/*
 * Serves files under webRoot by request path. It returns 404 for missing files and for paths that
 * resolve outside the root, and otherwise sends the whole file, gzipped when the client accepts
 * gzip.
 */
using System;
using System.IO;
using System.Linq;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Http
{
    public class StaticHttpHandler : HttpHandler
    {
        private readonly string webRoot;

        public StaticHttpHandler(string webRoot)
        {
            this.webRoot = webRoot;
        }

        protected override void Process()
        {
            // A request for "/" leaves an empty name, which falls back to index.html.
            string shortFileName = Request.Url.LocalPath.Substring(1); // Ignoramos '/' del principio

            if (string.IsNullOrEmpty(shortFileName))
            {
                shortFileName = "index.html";
            }

            var rootPath = Path.GetFullPath(string.IsNullOrEmpty(webRoot) ? "." : webRoot);
            // The trailing separator keeps the prefix check below from accepting a sibling folder
            // such as "www2" for root "www". GetFullPath resolves any ".." segments before the
            // check.
            if (!Path.EndsInDirectorySeparator(rootPath))
            {
                rootPath += Path.DirectorySeparatorChar;
            }

            var fullPath = Path.GetFullPath(Path.Combine(rootPath, shortFileName));
            if (!fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
            {
                ReturnNotFound();
                return;
            }

            var fileInfo = new FileInfo(fullPath);
            
            if(!fileInfo.Exists)
            {
                ReturnNotFound();
                return;
            }

            // index.html and paths containing "/misc/" are sent with no-cache headers; everything
            // else gets an Expires one year ahead.
            Cacheable = shortFileName != "index.html" && !shortFileName.Contains("/misc/");
            GZipResponse = Request.Headers.AllKeys.Any(key => key.ToLowerInvariant() == "accept-encoding" && Request.Headers[key].ToLower().Contains("gzip"));

            string actualContentType = ContentType.FromExtension(fileInfo.Extension);
            var fileContent = File.ReadAllBytes(fileInfo.FullName);
            ReturnResponse(fileContent, actualContentType);
        }
    }
}
