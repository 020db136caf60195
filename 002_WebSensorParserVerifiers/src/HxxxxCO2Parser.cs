using System.Xml;

namespace WebSensorParser.Verifiers
{
    /// <summary>
    /// The Hx5xx CO2 messages carry the fields of the Tx5xx CO2 ones, and their devices stand in the
    /// same table.
    /// </summary>
    public static class HxxxxCO2Parser
    {
        public static TxxxxCO2Verifier Parse(XmlNode methodNode)
        {
            return TxxxxCO2Parser.Parse(methodNode);
        }

        public static TxxxxCO2Verifier ParseV2(XmlNode methodNode)
        {
            return TxxxxCO2Parser.ParseV2(methodNode);
        }
    }
}
