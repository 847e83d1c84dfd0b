/*
 * Binds the native operations in the library named in the DllImport attributes through P/Invoke
 * and exposes them as IRedsysOperation. Each entry point is private and static, and each interface
 * method is implemented explicitly, so callers reach them only through an IRedsysOperation
 * reference. Every wrapper forwards its arguments unchanged and returns the native int result as
 * is, without checking it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Redsys
{
    public class TestEnvironment : IRedsysOperation
    {
        /// <summary>
        /// Entry points without an explicit CallingConvention use the platform default, and string
        /// arguments are marshaled as ANSI under the default CharSet.
        /// </summary>
        [DllImport("test.dllTpvpcLatente.dll", EntryPoint = "fnDllIniTpvpcLatente")]
        private static extern int fnDllIniTpvpcLatente(string cComercio, string cTerminal, string cClaveFirma, string cConfPuerto, string cVersion);

        /// <summary>
        /// The StringBuilder is marshaled as a writable native buffer sized by its capacity, so
        /// callers should give it a capacity of at least iTamMaxResp. The same holds for
        /// fnDllDevSinOrigTrj and fnDllComContableTrj.
        /// </summary>
        [DllImport("test.dllTpvpcLatente.dll", EntryPoint = "fnDllGetResultOper", CallingConvention = CallingConvention.StdCall)]
        private static extern int fnDllGetResultOper(StringBuilder cXMLResp, int iTamMaxResp);

        [DllImport("test.dllTpvpcLatente.dll", EntryPoint = "fnDllOperPinPadExt")]
        private static extern int fnDllOperPinPadExt(string cImporte, string cFactura, string cTipoOper);

        [DllImport("test.dllTpvpcLatente.dll", EntryPoint = "fnDllDevSinOrigTrj")]
        private static extern int fnDllDevSinOrigTrj(string cImporte, string cFactura, StringBuilder cXMLResp, int iTamMaxResp);

        [DllImport("test.dllTpvpcLatente.dll", EntryPoint = "fnDllParaTpvpcLatente")]
        private static extern int fnDllParaTpvpcLatente();

        /// <summary>
        /// The delegate is marshaled as a native function pointer, and the runtime does not keep it
        /// alive for the native side. The caller must hold a reference to it for as long as the
        /// library may call it.
        /// </summary>
        [DllImport("test.dllTpvpcLatente.dll", EntryPoint = "fnDLLFuncionEvento", CallingConvention = CallingConvention.StdCall)]
        private static extern int fnDLLFuncionEvento(MulticastDelegate callback);

        [DllImport("test.dllTpvpcLatente.dll", EntryPoint = "fnDllCancelaOperPinPad")]
        private static extern int fnDllCancelaOperPinPad();

        [DllImport("test.dllTpvpcLatente.dll", EntryPoint = "fnDllComContableTrj")]
        private static extern int fnDllComContableTrj(string cImporte, string cFactura, string cNumPedido, string cRTSOriginal, StringBuilder cXMLResp, int iTamMaxResp);

        int IRedsysOperation.fnDllGetResultOper(StringBuilder cXMLResp, int iTamMaxResp)
        {
            return fnDllGetResultOper(cXMLResp, iTamMaxResp);
        }

        int IRedsysOperation.fnDllOperPinPadExt(string cImporte, string cFactura, string cTipoOper)
        {
            return fnDllOperPinPadExt(cImporte, cFactura, cTipoOper);
        }

        int IRedsysOperation.fnDllDevSinOrigTrj(string cImporte, string cFactura, StringBuilder cXMLResp, int iTamMaxResp)
        {
            return fnDllDevSinOrigTrj(cImporte, cFactura, cXMLResp, iTamMaxResp);
        }

        int IRedsysOperation.fnDllComContableTrj(string cImporte, string cFactura, string cNumPedido, string cRTSOriginal, StringBuilder cXMLResp, int iTamMaxResp)
        {
            return fnDllComContableTrj(
                 cImporte, cFactura, cNumPedido, cRTSOriginal, cXMLResp, iTamMaxResp);
        }

        int IRedsysOperation.fnDllParaTpvpcLatente()
        {
            return fnDllParaTpvpcLatente();
        }

        int IRedsysOperation.fnDLLFuncionEvento(MulticastDelegate callback)
        {
            return fnDLLFuncionEvento(callback);
        }

        int IRedsysOperation.fnDllCancelaOperPinPad()
        {
            return fnDllCancelaOperPinPad();
        }

        int IRedsysOperation.fnDllIniTpvpcLatente(string cComercio, string cTerminal, string cClaveFirma, string cConfPuerto, string cVersion)
        {
            return fnDllIniTpvpcLatente(cComercio, cTerminal, cClaveFirma, cConfPuerto, cVersion);
        }
    }
}
