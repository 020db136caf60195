using System;
using System.Collections;
using System.IO;
using WebSensorParserNetStd.Converters;

// Usage: <SOAP message file>
object verifier = WebSensorXmlConverter.Parse(File.ReadAllText(args[0]), out SoapMethodEnum method);
Console.WriteLine("Method: " + method);
Print(verifier, "  ");

// Prints the public properties, and those of each item of a list such as the verified channels.
static void Print(object holder, string indent)
{
    foreach (var property in holder.GetType().GetProperties())
    {
        object value = property.GetValue(holder);
        if (value is IEnumerable items && !(value is string))
            foreach (object item in items)
            {
                Console.WriteLine(indent + property.Name + ":");
                Print(item, indent + "  ");
            }
        else
            Console.WriteLine(indent + property.Name + ": " + value);
    }
}
