/*
 * Declares a one-method contract for controllers: a caller runs one through Start and gets back a
 * Result, and the interface itself keeps no state and asks for no other calls.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.Windows.Forms;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Infrastructure.Licensing;
using CALVILIO.POS.Bus.Licensing.DTOs;
using CALVILIO.POS.ApplicationCore.Controllers;
using CALVILIO.POS.ApplicationCore.ExceptionHandling;
using CALVILIO.POS.Infrastructure.Update;

namespace CALVILIO.POS.ApplicationCore.Controllers
{
    /// <summary>
    /// Each controller is started through Start, and the Result reports the outcome.
    /// </summary>
    public interface IController {
        /// <summary>
        /// Start takes no arguments, so whatever a controller needs has to reach it before this
        /// call, through its construction or other members.
        /// </summary>
        Result Start();
    }
}
