using log4net;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Stack.Persistence;
using CALVILIO.Stack.Domain.Exceptions;
using CALVILIO.Stack.Services;
using System.Net.Http;
using CALVILIO.POS.Domain.Products;
using CALVILIO.POS.Licensing.Service;
using CALVILIO.POS.Reports.Extensions;
using CALVILIO.POS.Domain.SaleLocations;
using CALVILIO.POS.Server.SmartMenu.Impl.Mappers;
using CALVILIO.POS.Bus;

namespace CALVILIO.POS.Server.SmartMenu.Impl
{
    /// <summary>
    /// Implementation where Start, Stop and Awake all do nothing, so this process never publishes
    /// menus.
    /// </summary>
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
