/*
 * Serves the installer to clients on another version. The path is fixed at construction from the
 * application location and version. A matching clientVersion gets 204, a missing file gets 404,
 * and otherwise the file is streamed as update.exe.
 */
using System.IO;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class DownloadUpdaterHttpHandler : HttpHandler
{
    private readonly string pathToUpdater;
    private readonly ISystemEnvironment environment;

    public DownloadUpdaterHttpHandler(ISystemEnvironment environment)
    {
        this.environment = environment;

        pathToUpdater = Path.Combine(this.environment.ApplicationLocation, "shared\\updates\\setup.{0}.exe".F(this.environment.ApplicationVersion));
    }

    protected override void Process()
    {
        var clientVersion = Request.QueryString["clientVersion"];

        // Exact string equality, so any difference, including a missing parameter, counts as
        // outdated.
        if (environment.ApplicationVersion == clientVersion)
        {
            ReturnNoContent("ClientKey is up to date.");
            return;
        }

        if (!File.Exists(pathToUpdater))
        {
            ReturnNotFound();
            return;
        }

        Response.AddHeader("Content-Disposition", "inline; filename=\"update.exe\"");

        using (var fileStream = File.Open(pathToUpdater, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            ReturnResponse(fileStream, "application/octet-stream");
        }
    }
}
