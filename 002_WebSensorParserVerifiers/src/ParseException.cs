using System;

namespace WebSensorParser.Verifiers
{
    /// <summary>
    /// A message, or one of its values, that the parsers refuse.
    /// </summary>
    public class ParseException : Exception
    {
        public ParseException(string message) : base(message)
        {
        }

        public ParseException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
