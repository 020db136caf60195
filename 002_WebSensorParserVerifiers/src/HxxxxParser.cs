/*
 * Reads the Hx5xx messages: the first version is handed to the Tx5xx parser, while the second is
 * read here into a TxxxxVerifier and then checked against the Tx5xx device table.
 */
using System;
using System.Xml;

namespace WebSensorParser.Verifiers
{
    /// <summary>
    /// The Hx5xx messages carry the fields of the Tx5xx ones, and their devices stand in the same
    /// table.
    /// </summary>
    public static class HxxxxParser
    {
        public static TxxxxVerifier Parse(XmlNode methodNode)
        {
            return TxxxxParser.Parse(methodNode);
        }

        public static TxxxxVerifier ParseV2(XmlNode methodNode)
        {
            try
            {
                var verif = new TxxxxVerifier();
                // The device checks follow this call because they read verif.Device, which only
                // SensVerifier's own checks set.
                verif.CheckAllV2(
                    ParserBase.GetChildNodeByName(methodNode, "passKey").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "device").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "alarms1").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "alarms2").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "tempU").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "timer").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "compType").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "pressureU").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "temp").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "relHum").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "compQuant").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "pressure").InnerText
                    );

                // SensVerifier rejects device codes outside the ushort range, so this cast does
                // not wrap a checked code; a code missing from the table, such as 5520, raises a
                // ParseException.
                var diag = new TxxxxDiag((ushort)verif.Device);
                diag.CheckDeviceIsSupported();
                verif.VerifyUnitQuantCodes(diag);

                return verif;
            }
            catch (ParseException)
            {
                // Rethrown unchanged to keep its field-specific message; any other failure is
                // wrapped below, so callers need catch only ParseException.
                throw;
            }
            catch (Exception e)
            {
                throw new ParseException("Failed to parse: " + e.Message, e);
            }
        }
    }
}
