/*
 * Exposes the native functions of dllTpvpcLatente.dll through the IRedsysOperation interface. Each
 * explicit interface member forwards its arguments unchanged and returns the native integer status
 * as is. Because the members are explicit, callers must hold the object as IRedsysOperation to
 * reach them. The DLL is loaded on the first call, and if the process loader cannot find it, that
 * call throws DllNotFoundException.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Redsys;

using global::System;
using global::System.Runtime.InteropServices;
using global::System.Text;

public class ProductionEnvironment : IRedsysOperation
{
    /// <summary>
    /// No CharSet is given, so string arguments here and in the other imports are marshalled as
    /// ANSI text.
    /// </summary>
    [DllImport("dllTpvpcLatente.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int fnDllIniTpvpcLatente(string cComercio, string cTerminal, string cClaveFirma, string cConfPuerto, string cVersion);

    /// <summary>
    /// The native side writes the response XML into the caller's StringBuilder, so the builder's
    /// capacity should be at least iTamMaxResp characters.
    /// </summary>
    [DllImport("dllTpvpcLatente.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int fnDllGetResultOper(StringBuilder cXMLResp, int iTamMaxResp);

    [DllImport("dllTpvpcLatente.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int fnDllOperPinPadExt(string cImporte, string cFactura, string cTipoOper);


    /// <summary>
    /// This import and the one for fnDllComContableTrj return their response XML directly into the
    /// supplied buffer.
    /// </summary>
    [DllImport("dllTpvpcLatente.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int fnDllDevSinOrigTrj(string cImporte, string cFactura, StringBuilder cXMLResp, int iTamMaxResp);

    [DllImport("dllTpvpcLatente.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int fnDllParaTpvpcLatente();

    /// <summary>
    /// The marshalled delegate is not kept alive by this call, so the caller must hold a reference
    /// to the callback for as long as the DLL may invoke it.
    /// </summary>
    [DllImport("dllTpvpcLatente.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int fnDLLFuncionEvento(MulticastDelegate callback);

    [DllImport("dllTpvpcLatente.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern Int32 fnDllCancelaOperPinPad();

    [DllImport("dllTpvpcLatente.dll", CallingConvention = CallingConvention.StdCall)]
    private static extern int fnDllComContableTrj(string cImporte, string cFactura, string cNumPedido, string cRTSOriginal, StringBuilder cXMLResp, int iTamMaxResp);

    /// <summary>
    /// Every wrapper from here down adds no logic, so any validation or error mapping belongs to
    /// the caller.
    /// </summary>
    int IRedsysOperation.fnDllGetResultOper(StringBuilder cXMLResp, int iTamMaxResp)
    { return fnDllGetResultOper(cXMLResp, iTamMaxResp); }
    int IRedsysOperation.fnDllOperPinPadExt(String cImporte, String cFactura, String cTipoOper)
    { return fnDllOperPinPadExt(cImporte, cFactura, cTipoOper); }
    int IRedsysOperation.fnDllDevSinOrigTrj(String cImporte, String cFactura, StringBuilder cXMLResp, int iTamMaxResp)
    { return (fnDllDevSinOrigTrj(cImporte, cFactura, cXMLResp, iTamMaxResp)); }
    int IRedsysOperation.fnDllComContableTrj(String cImporte, String cFactura, String cNumPedido, String cRTSOriginal, StringBuilder cXMLResp, int iTamMaxResp)
    { return (fnDllComContableTrj(cImporte, cFactura, cNumPedido, cRTSOriginal, cXMLResp, iTamMaxResp)); }
    int IRedsysOperation.fnDllParaTpvpcLatente() { return (fnDllParaTpvpcLatente()); }
    int IRedsysOperation.fnDLLFuncionEvento(MulticastDelegate callback)
    { return (fnDLLFuncionEvento(callback)); }
    int IRedsysOperation.fnDllCancelaOperPinPad() { return (fnDllCancelaOperPinPad()); }
    int IRedsysOperation.fnDllIniTpvpcLatente(string cComercio, string cTerminal, string cClaveFirma, string cConfPuerto, string cVersion)
    { return (fnDllIniTpvpcLatente(cComercio, cTerminal, cClaveFirma, cConfPuerto, cVersion)); }
}
