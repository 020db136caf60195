/*
 * Builds a TxxxxVerifier from a SOAP method element. It reads eleven child elements by name as
 * text and runs the verifier's checks. It then builds a TxxxxDiag from the parsed device number,
 * checks that the device is supported and matches the diag's quantities against the parsed units.
 * Any failure other than a ParseException is wrapped in a ParseException that keeps the original
 * as inner exception.
 */
using System;
using System.Xml;

namespace WebSensorParser.Verifiers
{
    public static class TxxxxParser
    {
        public static TxxxxVerifier Parse(XmlNode methodNode)
        {
            try
            {
                var verif = new TxxxxVerifier();
                verif.CheckAll(
                    ParserBase.GetChildNodeByName(methodNode, "passKey").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "device").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "alarms").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "tempU").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "timer").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "compType").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "pressureU").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "temp").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "relHum").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "compQuant").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "pressure").InnerText
                    );

                // Runs only after CheckAll, because the diag needs the parsed Device and
                // VerifyUnitQuantCodes needs the parsed units.
                var diag = new TxxxxDiag((ushort)verif.Device);
                diag.CheckDeviceIsSupported();
                verif.VerifyUnitQuantCodes(diag);

                return verif;
            }
            catch (ParseException)
            {
                // Passes a ParseException from the checks through without wrapping it again.
                throw;
            }
            catch (Exception e)
            {
                // For example, an inner message "X" becomes "Failed to parse: X".
                throw new ParseException("Failed to parse: " + e.Message, e);
            }

        }

    }
}
