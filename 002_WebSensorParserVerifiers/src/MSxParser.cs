using System.Xml;

namespace WebSensorParser.Verifiers
{
    public static class MSxParser
    {
        /// <exception cref="ParseException">Thrown on any fault</exception>
        public static MSxVerifier Parse(XmlNode methodNode)
        {
            return DynSensParser.Parse(methodNode, new MSxVerifier());
        }
    }

    public class MSxVerifier : DynSensVerifierBase
    {
        public override int LastChNum { get { return 16; } }

        /// <summary>
        /// MSx writes its degree sign as ParserEncoding.MSxSoapDegreeSign; it becomes the real one.
        /// </summary>
        protected override string CheckUnit(string input, int chNum, bool isBinary)
        {
            return base.CheckUnit(input, chNum, isBinary).Replace(ParserEncoding.MSxSoapDegreeSign, ParserEncoding.DegreeSign);
        }
    }
}
