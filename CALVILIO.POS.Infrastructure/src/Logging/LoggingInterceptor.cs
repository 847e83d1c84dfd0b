/*
 * Castle DynamicProxy interceptor that logs each intercepted call only while the "InterceptorLog"
 * logger has Debug enabled. Before the call it logs the arguments, and after the call it logs the
 * return value and the elapsed milliseconds. Arguments and return values both go through
 * FormatParameter, so they are shortened the same way.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Castle.DynamicProxy;
using log4net;

namespace CALVILIO.POS.Infrastructure.Logging;

public class LoggingInterceptor : IInterceptor
{
    private static readonly ILog logger = LogManager.GetLogger("InterceptorLog");

    public void Intercept(IInvocation invocation)
    {
        Stopwatch? watch = null;
        if (logger.IsDebugEnabled)
        {
            watch = Stopwatch.StartNew();
            PreProceed(invocation);
        }

        // If the target throws, the exception passes through and no after-call line is written.
        invocation.Proceed();
        if (logger.IsDebugEnabled)
        {
            PostProceed(invocation, watch != null ? watch.ElapsedMilliseconds : 0);
        }
    }

    private void PreProceed(IInvocation invocation) =>
        logger.DebugFormat("{0}.{1}({2})", invocation.TargetType.Name, invocation.Method.Name, FormatParameters(invocation.Arguments));

    private static string FormatParameter(object? parameter)
    {
        if (parameter == null)
        {
            return "[null]";
        }

        string formatted = parameter.ToString()!;
        // Strings over 100 characters keep their first 97 characters plus "...", which gives
        // exactly 100; a 150-character value becomes 97 characters and the ellipsis.
        return formatted.Length <= 100 ? formatted : formatted.Substring(0, 97) + "...";
    }

    private static object FormatParameters(IEnumerable<object?> parameters) => string.Join(", ", parameters.Select(FormatParameter).ToArray());

    private void PostProceed(IInvocation invocation, long ms)
    {
        if (!logger.IsDebugEnabled)
        {
            return;
        }

        logger.DebugFormat("{0}.{1}>>{2} ({3}ms)", invocation.TargetType.Name, invocation.Method.Name, FormatParameter(invocation.ReturnValue), ms);
    }
}
