/*
 * Reports the creation time of the executing assembly's file as the release date;
 * File.GetCreationTime returns it in local time.
 */
using System.IO;
using System.Reflection;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.Handlers.Common;

public class GetReleaseDateHandler(ISystemEnvironment systemEnvironment) : AbstractMessageHandler<GetReleaseDateRequest>
{
    private ISystemEnvironment systemEnvironment = systemEnvironment;

    public override AbstractMessage Handle(GetReleaseDateRequest message)
    {
        return new GetReleaseDateResponse { ReleaseDate = File.GetCreationTime(Assembly.GetExecutingAssembly().Location) };
    }
}
