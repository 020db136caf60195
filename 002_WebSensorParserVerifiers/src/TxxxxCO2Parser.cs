/*
 * Builds a TxxxxCO2Verifier from a SOAP method element in two layouts: Parse reads a single alarms
 * field, and ParseV2 reads alarms1 and alarms2. Each fetches the child elements by name and passes
 * their text to the verifier's checks. It then builds a TxxxxCO2Diag from the parsed device
 * number, checks that the device is supported and verifies the units against the diag's
 * quantities. Both rethrow a ParseException unchanged and wrap any other exception in a
 * ParseException whose message starts with "Failed to parse: ".
 */
using System;
using System.Xml;

namespace WebSensorParser.Verifiers
{
    public static class TxxxxCO2Parser
    {
        /// <summary>
        /// All thirteen argument expressions are evaluated left to right before CheckAll starts. A
        /// failing child-element lookup therefore happens before any field is checked.
        /// </summary>
        public static TxxxxCO2Verifier Parse(XmlNode methodNode)
        {
            try
            {
                var verif = new TxxxxCO2Verifier();
                verif.CheckAll(ParserBase.GetChildNodeByName(methodNode, "passKey").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "device").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "alarms").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "tempU").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "timer").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "compType").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "temp").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "relHum").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "compQuant").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "co2").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "lev1").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "lev2").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "lev3").InnerText
                    );

                // Must come after CheckAll, because the diag is constructed from the already
                // parsed Device; the value is narrowed to ushort for the constructor.
                var diag = new TxxxxCO2Diag((ushort)verif.Device);
                diag.CheckDeviceIsSupported();
                // Reads TempU and CompTypeCDB set by CheckAll and stores the diag in the
                // verifier's Diag property.
                verif.VerifyUnitQuantCodes(diag);

                return verif;
            }
            catch (ParseException)
            {
                // Rethrown as is, so a ParseException from the checks is not wrapped a second
                // time; this catch sits before the general one for that reason.
                throw;
            }
            catch (Exception e)
            {
                // Every other exception becomes a ParseException with the original kept as inner
                // exception; an inner message "X" becomes "Failed to parse: X".
                throw new ParseException("Failed to parse: " + e.Message, e);
            }

        }

        /// <summary>
        /// Same flow as Parse for the V2 layout, which carries alarms1 and alarms2 in place of
        /// alarms, fourteen child elements in all.
        /// </summary>
        public static TxxxxCO2Verifier ParseV2(XmlNode methodNode)
        {
            try
            {
                var verif = new TxxxxCO2Verifier();
                verif.CheckAllV2(ParserBase.GetChildNodeByName(methodNode, "passKey").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "device").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "alarms1").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "alarms2").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "tempU").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "timer").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "compType").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "temp").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "relHum").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "compQuant").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "co2").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "lev1").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "lev2").InnerText,
                    ParserBase.GetChildNodeByName(methodNode, "lev3").InnerText
                    );

                var diag = new TxxxxCO2Diag((ushort)verif.Device);
                diag.CheckDeviceIsSupported();
                verif.VerifyUnitQuantCodes(diag);

                return verif;
            }
            catch (ParseException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new ParseException("Failed to parse: " + e.Message, e);
            }

        }
    }
}
