/*
 * Serves a named backup file to a logged-in user. A decryptable auth cookie is required. The
 * query's file name is resolved inside the configured backup folder, and that path must stay under
 * the folder. The file is then opened read-only, shared for reading, and streamed with a
 * Content-Disposition header giving the name with the backup extension.
 */
using System.IO;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Crypto;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Backups;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class DownloadBackupHttpHandler : HttpHandler
{
    private readonly IHttpCryptoService cryptoService;
    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly IBackupService backupService;
    private readonly IJsonSerializer jsonSerializer;

    public DownloadBackupHttpHandler(IHttpCryptoService cryptoService, IObjectPersister<ServerSettings> settingsStore, IBackupService backupService, IJsonSerializer jsonSerializer)
    {
        this.cryptoService = cryptoService;
        this.settingsStore = settingsStore;
        this.backupService = backupService;
        this.jsonSerializer = jsonSerializer;
    }

    protected override void Process()
    {
        // Only checks that the cookie decrypts. No particular user or role is required.
        if (!cryptoService.TryDecryptAuthCookie(jsonSerializer, Context.Request).HasValue)
        {
            ReturnUnauthorized();
            return;
        }

        var name = Request.QueryString["name"];
        var backupFolder = settingsStore.Load().BackupFolder;
        var fullFileName = StartBackupHandler.GetBackupFullFileName(backupFolder, name, backupService.FileExtension);

        // Rejects names such as "..\other" whose resolved path leaves the backup folder. They get
        // a 400 before any file is touched.
        if (!IsInsideFolder(backupFolder, fullFileName))
        {
            ReturnBadRequest();
            return;
        }

        Response.AddHeader("Content-Disposition", "inline; filename=\"{0}\"".F(Path.ChangeExtension(name, backupService.FileExtension)));

        using (var fileStream = File.Open(fullFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            ReturnResponse(fileStream, "application/octet-stream");
        }
    }

    /// <summary>
    /// Adds a trailing separator to the base so that a sibling such as "C:\B2" does not pass as
    /// inside "C:\B". An empty folder means the current directory. For folder "C:\B" and a file
    /// resolving to "C:\secret", the prefix "C:\B\" does not match. The comparison ignores case.
    /// </summary>
    private static bool IsInsideFolder(string folder, string fullFileName)
    {
        var basePath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)) + Path.DirectorySeparatorChar;
        var filePath = Path.GetFullPath(fullFileName);

        return filePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
    }
}
