using System.Xml;

namespace WebSensorParser.Verifiers
{
    public static class P85xxParser
    {
        /// <exception cref="ParseException">Thrown on any fault, and for a device the P85xx table does not hold</exception>
        public static P85xxVerifier Parse(XmlNode methodNode)
        {
            var v = DynSensParser.Parse(methodNode, new P85xxVerifier());
            new P85xxDiag((ushort)v.Device).CheckDeviceIsSupported();
            return v;
        }
    }

    public class P85xxVerifier : DynSensVerifierBase
    {
        public override int LastChNum { get { return 4; } }
    }
}
