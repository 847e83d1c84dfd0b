/*
 * Mirrors a native card-terminal library as integer-returning calls. Inputs are passed as strings,
 * XML responses come back through StringBuilder buffers paired with an integer size, and event
 * callbacks are registered as a MulticastDelegate. Callers interpret the returned integers as
 * status codes.
 */
using System;
using System.Text;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Redsys
{
    public interface IRedsysOperation
    {
        int fnDllIniTpvpcLatente(string cComercio, string cTerminal, string cClaveFirma, string cConfPuerto, string cVersion);

        int fnDllGetResultOper(StringBuilder cXMLResp, int iTamMaxResp);

        int fnDllOperPinPadExt(string cImporte, string cFactura, string cTipoOper);

        int fnDllDevSinOrigTrj(string cImporte, string cFactura, StringBuilder cXMLResp, int iTamMaxResp);

        int fnDllComContableTrj(string cImporte, string cFactura, string cNumPedido, string cRTSOriginal, StringBuilder cXMLResp, int iTamMaxResp);

        int fnDllParaTpvpcLatente();

        int fnDLLFuncionEvento(MulticastDelegate callback);

        int fnDllCancelaOperPinPad();
    }
}
