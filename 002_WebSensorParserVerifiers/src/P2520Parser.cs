/*
 * P2520 messages go through the shared channel-list parser, which allows channel numbers 1 to 4
 * only.
 */
using System.Xml;

namespace WebSensorParser.Verifiers
{
    public static class P2520Parser
    {
        /// <exception cref="ParseException">Thrown on any fault</exception>
        public static P2520Verifier Parse(XmlNode methodNode)
        {
            return DynSensParser.Parse(methodNode, new P2520Verifier());
        }
    }

    public class P2520Verifier : DynSensVerifierBase
    {
        public override int LastChNum { get { return 4; } }
    }
}
