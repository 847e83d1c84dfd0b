/*
 * Implements the upload manager interface with Start, Stop and Awake all empty, so using it starts
 * no thread and sends nothing.
 */
using log4net;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Stack.Persistence;
using System.Net.Http;
using CALVILIO.POS.Bus;

namespace CALVILIO.POS.Server.SmartMenu.Impl
{
    public class HubClientSmartMenuUploadManager : ISmartMenuUploadManager
    {
        public void Start()
        {
        }

        public void Stop()
        {
        }

        public void Awake()
        {
        }
    }
}
