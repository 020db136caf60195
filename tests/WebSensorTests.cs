/*
 * Tests WebSensorXmlConverter.Parse, which takes a SOAP envelope, finds the SoapMethodEnum value
 * from the method element and its xmlns schema, validates the message against that schema and
 * returns a verifier object for the device family. Helper methods build the XML: Soap wraps
 * content in an envelope, Fields and Channel make child elements, and Tx, Co2 and Dyn give default
 * bodies that single tests vary by argument or string Replace. Structure and schema faults surface
 * as XmlException, rejected values as ParseException, and methods without a parser as
 * NotImplementedException. Some tests call family parsers and verifiers directly to reach checks
 * behind the schema.
 */
using System;
using System.Xml;
using WebSensorParser.Verifiers;
using WebSensorParserNetStd.Converters;

public class WebSensorTests
{
    /// <summary>
    /// Soap appends the schema file name to this base; a null schema leaves the method element with
    /// no xmlns at all.
    /// </summary>
    private const string Ns = "http://meldavia.cz/schemas/";

    private static string Soap(string method, string schema, string content)
    {
        return "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
            + "<" + method + (schema == null ? "" : " xmlns=\"" + Ns + schema + "\"") + ">" + content + "</" + method + ">"
            + "</soap:Body></soap:Envelope>";
    }

    /// <summary>
    /// Expects name and value pairs in turn, so the argument count must be even.
    /// </summary>
    private static string Fields(params string[] namesAndValues)
    {
        string xml = "";
        for (int i = 0; i < namesAndValues.Length; i += 2)
            xml += "<" + namesAndValues[i] + ">" + namesAndValues[i + 1] + "</" + namesAndValues[i] + ">";
        return xml;
    }

    /// <summary>
    /// With the default "alarms", the body has one alarms element. Any other value gives the
    /// alarms1 and alarms2 pair that the V2 schemas use.
    /// </summary>
    private static string Tx(string device = "5502", string tempU = "C", string compType = "DewPoint", string pressureU = "hPa",
        string temp = "21.5", string alarms = "alarms")
    {
        return Fields("passKey", "1234", "device", device, "timer", "60", "tempU", tempU, "temp", temp, "relHum", "45.5",
            "compType", compType, "compQuant", "9.1", "pressureU", pressureU, "pressure", "1013.2")
            + (alarms == "alarms" ? Fields("alarms", "no,hi") : Fields("alarms1", "lo", "alarms2", "no,no,hi"));
    }

    /// <summary>
    /// lev2 has a leading space and still reads as false, so whitespace around a level value is
    /// accepted.
    /// </summary>
    private static string Co2(string alarms = "alarms")
    {
        return Fields("passKey", "1234", "device", "5521", "timer", "600", "tempU", "F", "temp", "70.5", "relHum", "40",
            "compType", "n/a", "compQuant", "0", "co2", "850", "lev1", "1", "lev2", " 0", "lev3", "0")
            + (alarms == "alarms" ? Fields("alarms", "no") : Fields("alarms1", "hi", "alarms2", "lo"));
    }

    /// <summary>
    /// Builds an indexed channel element with an i attribute, the form the Dyn-based families use.
    /// </summary>
    private static string Channel(string tag, int i, string content)
    {
        return "<" + tag + " i=\"" + i + "\">" + content + "</" + tag + ">";
    }

    /// <summary>
    /// The header shared by the dynamic sensors: sn becomes PassKey and kind the Device number.
    /// </summary>
    private static string Dyn(string kind, params string[] channels)
    {
        return Fields("sn", "17001234", "kind", kind, "tmr", "30") + string.Concat(channels);
    }

    /// <summary>
    /// Checks the method returned through the out parameter before handing back the verifier for
    /// the caller to cast.
    /// </summary>
    private static object Parse(string xml, SoapMethodEnum expected)
    {
        object result = WebSensorXmlConverter.Parse(xml, out SoapMethodEnum method);
        Assert.Equal(expected, method);
        return result;
    }

    /// <summary>
    /// Both a non-envelope root and an envelope without soap:Body fail with an XmlException.
    /// </summary>
    [Theory]
    [InlineData("<Message/>")]
    [InlineData("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"/>")]
    public void EnvelopeWithoutBodyIsRefused(string xml)
    {
        Assert.ThrowsAny<XmlException>(() => WebSensorXmlConverter.Parse(xml, out _));
    }

    [Theory]
    [InlineData("InsertTx5xxSampleX", "soapTx5xx_v2.xsd")]
    [InlineData("InsertTx5xxSample", null)]
    [InlineData("InsertTx5xxSample", "soapHx5xx.xsd")]
    public void UnknownMethodOrMissingOrWrongXmlnsIsRefused(string method, string schema)
    {
        // An unknown method name, a missing xmlns, and the schema of another family all fail; the
        // exact exception type is left open.
        Assert.ThrowsAny<Exception>(() => WebSensorXmlConverter.Parse(Soap(method, schema, Tx()), out _));
    }

    [Theory]
    [InlineData("<unknown>1</unknown>")]
    [InlineData("")]
    public void MessageBreakingItsSchemaIsRefused(string extra)
    {
        // Removing the required temp element and adding an unknown element both break the schema,
        // and the message then contains "Schema validation error".
        string content = extra == "" ? Tx().Replace("<temp>21.5</temp>", "") : Tx() + extra;
        var e = Assert.Throws<XmlException>(() => WebSensorXmlConverter.Parse(Soap("InsertTx5xxSample", "soapTx5xx_v2.xsd", content), out _));
        Assert.Contains("Schema validation error", e.Message);
    }

    [Theory]
    [InlineData("InsertModemTxHxSample", "soapTxHx.xsd", SoapMethodEnum.ModemSens)]
    [InlineData("Insert3rdPartyDeviceSample", "soap3rdPartyDevice.xsd", SoapMethodEnum.ThirdPartyDev)]
    public void MethodsWithoutParserPassValidationAndAreNotImplemented(string method, string schema, SoapMethodEnum expected)
    {
        // found starts as another value, so the final check proves that Parse sets the out
        // parameter before throwing NotImplementedException.
        SoapMethodEnum found = SoapMethodEnum.Txxxx;
        Assert.Throws<NotImplementedException>(() => WebSensorXmlConverter.Parse(Soap(method, schema, "<any>x</any>"), out found));
        Assert.Equal(expected, found);
    }

    [Fact]
    public void Tx5xxSample()
    {
        var v = (TxxxxVerifier)Parse(Soap("InsertTx5xxSample", "soapTx5xx_v2.xsd", Tx()), SoapMethodEnum.Txxxx);
        // CompTypeCDB keeps the raw code "DewPoint", while CompType holds the display name.
        Assert.Equal(("1234", 5502, 60), (v.PassKey, v.Device, v.Timer));
        Assert.Equal((21.5, 45.5, 9.1, 1013.2), (v.Temp, v.RelHum, v.CompQuant, v.Pressure));
        Assert.Equal(("C", "hPa", "DewPoint", "Dew point"), (v.TempU, v.PressureU, v.CompTypeCDB, v.CompType));
        // "no,hi" sets only the hi flag at the second position, so AlarmsHi is 1 << 1 = 2 and
        // AlarmsLo is 0.
        Assert.Equal((0, 2), (v.AlarmsLo, v.AlarmsHi));
        Assert.IsType<TxxxxDiag>(v.Diag);
    }

    [Theory]
    [InlineData("5502", "C", "DewPoint", "hPa", "abc")]
    [InlineData("5599", "C", "DewPoint", "hPa", "21.5")]
    [InlineData("70000", "C", "DewPoint", "hPa", "21.5")]
    [InlineData("5501", "C", "DewPoint", "hPa", "21.5")]
    [InlineData("5502", "F", "Humidex", "hPa", "21.5")]
    [InlineData("5502", "K", "n/a", "hPa", "21.5")]
    [InlineData("5502", "C", "Temp", "hPa", "21.5")]
    [InlineData("5503", "n/a", "AbsHum", "kPa", "21.5")]
    [InlineData("5503", "C", "n/a", "kPa", "21.5")]
    [InlineData("5502", "C", "n/a", "n/a", "21.5")]
    public void Tx5xxBadValueDeviceUnitOrComputedTypeIsRefused(string device, string tempU, string compType, string pressureU, string temp)
    {
        // Each row breaks one rule: a non-numeric temp, unknown devices 5599 and 70000, Hx device
        // 5501, Humidex with °F, unit "K", "Temp" as computed type, device 5503 with mismatched
        // temperature settings, and pressure unit "n/a".
        string xml = Soap("InsertTx5xxSample", "soapTx5xx_v2.xsd", Tx(device, tempU, compType, pressureU, temp));
        Assert.Throws<ParseException>(() => WebSensorXmlConverter.Parse(xml, out _));
    }

    [Fact]
    public void Tx5xxComputedTypesFitTheTemperatureUnit()
    {
        // Humidex is allowed with °C and DewPoint with °F. Device 5503 may report only pressure,
        // with temperature unit and computed type both "n/a".
        var humidex = (TxxxxVerifier)Parse(Soap("InsertTx5xxSample", "soapTx5xx_v2.xsd", Tx(compType: "Humidex")), SoapMethodEnum.Txxxx);
        Assert.Equal("Humidex", humidex.CompType);
        var dewPointF = (TxxxxVerifier)Parse(Soap("InsertTx5xxSample", "soapTx5xx_v2.xsd", Tx(tempU: "F", compType: "DewPoint")), SoapMethodEnum.Txxxx);
        Assert.Equal("F", dewPointF.TempU);
        var pressureOnly = (TxxxxVerifier)Parse(Soap("InsertTx5xxSample", "soapTx5xx_v2.xsd", Tx("5503", "n/a", "n/a", "PSI")), SoapMethodEnum.Txxxx);
        Assert.Equal(("n/a", "PSI"), (pressureOnly.TempU, pressureOnly.PressureU));
    }

    [Theory]
    [InlineData("no,xx")]
    [InlineData("no,no,no,no,no,no,no,no,no")]
    public void Tx5xxBadAlarmsAreRefused(string alarms)
    {
        // "xx" is not an alarm word, and a list of nine entries is refused.
        string xml = Soap("InsertTx5xxSample", "soapTx5xx_v2.xsd", Tx().Replace("<alarms>no,hi</alarms>", "<alarms>" + alarms + "</alarms>"));
        Assert.Throws<ParseException>(() => WebSensorXmlConverter.Parse(xml, out _));
    }

    [Fact]
    public void Tx5xxCO2Sample()
    {
        // lev1 "1" reads as true, and computed type "n/a" is accepted for device 5521.
        var v = (TxxxxCO2Verifier)Parse(Soap("InsertTx5xxCO2Sample", "soapTx5xxCO2.xsd", Co2()), SoapMethodEnum.TxxxxCo2);
        Assert.Equal((850, true, false, false), (v.CO2, v.Lev1, v.Lev2, v.Lev3));
        Assert.Equal(("F", 70.5, "n/a"), (v.TempU, v.Temp, v.CompTypeCDB));
        Assert.IsType<TxxxxCO2Diag>(v.Diag);

        // ParseV2 reads a bare element with no envelope or schema. Here alarms1 "hi" gives
        // AlarmsHi 1 and alarms2 "lo" gives Alarms2Lo 1.
        var doc = new XmlDocument();
        doc.LoadXml("<m>" + Co2("v2") + "</m>");
        var v2 = TxxxxCO2Parser.ParseV2(doc.DocumentElement);
        Assert.Equal((0, 1, 1, 0), (v2.AlarmsLo, v2.AlarmsHi, v2.Alarms2Lo, v2.Alarms2Hi));
    }

    [Theory]
    [InlineData("lev1", "2")]
    [InlineData("co2", "850.5")]
    [InlineData("device", "5502")]
    public void Tx5xxCO2BadLevelValueOrDeviceIsRefused(string field, string value)
    {
        // Only the named field is replaced: lev1 must be 0 or 1, co2 must be an integer, and
        // device 5502 is refused under this method.
        string content = Co2().Replace(field == "device" ? "<device>5521</device>" : field == "co2" ? "<co2>850</co2>" : "<lev1>1</lev1>",
            "<" + field + ">" + value + "</" + field + ">");
        Assert.Throws<ParseException>(() => WebSensorXmlConverter.Parse(Soap("InsertTx5xxCO2Sample", "soapTx5xxCO2.xsd", content), out _));
    }

    [Fact]
    public void Hx5xxSamples()
    {
        // The Hx5xx method accepts device 5501 and pressure unit "n/a", both of which the Tx
        // method refuses.
        var v1 = (TxxxxVerifier)Parse(Soap("InsertHx5xxSample", "soapHx5xx.xsd", Tx("5501", pressureU: "n/a")), SoapMethodEnum.Hxxxx);
        Assert.Equal((5501, "n/a", 2), (v1.Device, v1.PressureU, v1.AlarmsHi));

        var v2 = (TxxxxVerifier)Parse(Soap("InsertHx5xxSampleV2", "soapHx5xx_v2.xsd", Tx(alarms: "v2")), SoapMethodEnum.Hxxxx_V2);
        // alarms1 "lo" gives AlarmsLo 1, and alarms2 "no,no,hi" gives Alarms2Hi 1 << 2 = 4.
        Assert.Equal((1, 0, 0, 4), (v2.AlarmsLo, v2.AlarmsHi, v2.Alarms2Lo, v2.Alarms2Hi));
        Assert.Equal(1013.2, v2.Pressure);
        // Device 5500 is refused under the V2 method.
        Assert.Throws<ParseException>(() => WebSensorXmlConverter.Parse(Soap("InsertHx5xxSampleV2", "soapHx5xx_v2.xsd", Tx("5500", alarms: "v2")), out _));
    }

    [Fact]
    public void Hx5xxCO2Samples()
    {
        var v1 = (TxxxxCO2Verifier)Parse(Soap("InsertHx5xxCO2Sample", "soapHx5xxCO2.xsd", Co2()), SoapMethodEnum.HxxxxCo2);
        Assert.Equal(850, v1.CO2);
        var v2 = (TxxxxCO2Verifier)Parse(Soap("InsertHx5xxCO2SampleV2", "soapHx5xxCO2_v2.xsd", Co2("v2")), SoapMethodEnum.HxxxxCo2_V2);
        Assert.Equal((850, 1, 1), (v2.CO2, v2.AlarmsHi, v2.Alarms2Lo));
    }

    [Fact]
    public void P85xxSample()
    {
        // Channels may come in any order. The disabled channel 1 with empty fields is dropped, so
        // only channel 2 is verified.
        string xml = Soap("InsertP85xxSample", "soapP85xx_v2.xsd", Dyn("8501",
            Channel("c", 2, Fields("e", "1", "n", "Room", "u", "°C", "p", "60", "v", "-3.5", "a", "lo")),
            Channel("c", 1, Fields("e", "0", "n", "", "u", "", "p", "", "v", "", "a", ""))));
        var v = (P85xxVerifier)Parse(xml, SoapMethodEnum.P85xx);
        var ch = Assert.Single(v.VerifiedChans);
        Assert.Equal((2, "Room", "°C", 60, -3.5, true, false), (ch.ChNum, ch.Name, ch.Unit, ch.Period, ch.Value, ch.AlarmLo, ch.AlarmHi));
        Assert.Equal(("17001234", 8501, 30), (v.PassKey, v.Device, v.Timer));

        // kind 5502 is refused under the P85xx method.
        Assert.Throws<ParseException>(() => WebSensorXmlConverter.Parse(xml.Replace(">8501<", ">5502<"), out _));
    }

    [Theory]
    [InlineData(5, "1", "1.5", "no")]
    [InlineData(1, "x", "1.5", "no")]
    [InlineData(1, "1", "1,5", "no")]
    [InlineData(1, "1", "1.5", "ac")]
    public void DynSensBadChannelIsRefused(int i, string enabled, string value, string alarm)
    {
        // The rows use channel index 5, enable flag "x", comma decimal "1,5", and alarm "ac" on an
        // analog channel. Some fail in the schema and some in the verifier, so any exception
        // counts.
        string xml = Soap("InsertP2520Sample", "soapP2520.xsd", Dyn("2520",
            Channel("c", i, Fields("e", enabled, "n", "In", "u", "V", "p", "10", "v", value, "a", alarm))));
        Assert.ThrowsAny<Exception>(() => WebSensorXmlConverter.Parse(xml, out _));
    }

    [Fact]
    public void DynSensRepeatedOrBinaryChannelIsRefused()
    {
        var v = new P2520Verifier();
        // The second call differs only in its eighth argument and is refused for repeating channel
        // 1. After that, CheckAll also refuses the verifier.
        v.SetSoapChanPars(1, "1", "In", "V", "10", "", "", "1", "", "", "1", "no");
        Assert.Throws<ParseException>(() => v.SetSoapChanPars(1, "1", "In", "V", "10", "", "", "0", "", "", "1", "no"));
        Assert.Throws<ParseException>(() => v.CheckAll("1", "2520", "10"));
    }

    [Fact]
    public void P8xxxSample()
    {
        // P8xxx sends numbered elements c1, c3 and so on instead of i attributes.
        string ch(string v, string u, string a, string e) => Fields("v", v, "u", u, "a", a, "e", e);
        string xml = Soap("InsertP8xxxSample", "soapP8xxx.xsd", Dyn("8800")
            + "<c1>" + ch("20.5", "C", "hi", "1") + "</c1><c3>" + ch("55", "RH", "lo", "1") + "</c3>"
            + "<c4>" + ch("1", "n/a", "xx", "1") + "</c4><c5>" + ch("bad", "??", "no", "0") + "</c5>");
        var v = (P8xxxVerifier)Parse(xml, SoapMethodEnum.P8xxx);
        // c4, with unit "n/a", and c5, which is disabled, are left out. c1 and c3 get their QCode
        // and UCode from the unit, and "RH" becomes "percent".
        Assert.Equal(new[] { (1, 20.5, "P8xTemp", "C"), (3, 55.0, "P8xRelHum", "percent") },
            v.VerifiedChans.ConvertAll(c => (c.ChNum, c.Value, c.QCode, c.UCode)));
        // The result matches bit n-1 for channel n: c3 "lo" gives AlarmsLo 1 << 2 = 4 and c1 "hi"
        // gives AlarmsHi 1. The "xx" on c4 adds nothing.
        Assert.Equal((4, 1), (v.AlarmsLo, v.AlarmsHi));
    }

    [Fact]
    public void P8xxxRepeatedSixthOrNoUsableChannelIsRefused()
    {
        string c(int n, string u) => "<c" + n + ">" + Fields("v", "1", "u", u, "a", "no", "e", "1") + "</c" + n + ">";
        var doc = new XmlDocument();
        // A repeated c1, a c6, only an "n/a" channel, and no channel at all each give
        // ParseException from P8xxxParser.Parse.
        foreach (string channels in new[] { c(1, "C") + c(1, "C"), c(6, "C"), c(2, "n/a"), "" })
        {
            doc.LoadXml("<m>" + Dyn("8800") + channels + "</m>");
            Assert.Throws<ParseException>(() => P8xxxParser.Parse(doc.DocumentElement));
        }
        // Through the converter, c6 already fails the schema, so the verifier is never reached.
        Assert.Throws<XmlException>(() => WebSensorXmlConverter.Parse(Soap("InsertP8xxxSample", "soapP8xxx.xsd", Dyn("8800") + c(6, "C")), out _));
    }

    [Fact]
    public void P8xxxBinInSample()
    {
        string xml = Soap("InsertP8xxxBinInSample", "soapP8xxxBinIn.xsd", Dyn("8801",
            Channel("c", 1, Fields("e", "1", "n", "T", "u", "C", "p", "60", "v", "19.5", "a", "hi")),
            Channel("c", 2, Fields("e", "1", "n", "H", "u", "RH", "p", "60", "v", "48", "a", "no")),
            Channel("b", 3, Fields("e", "1", "n", "Door", "b0", "Closed", "b1", "Open", "v", "1", "a", "ac"))));
        var v = (P8xxxBinInVerifier)Parse(xml, SoapMethodEnum.P8xxxBinIn);
        // "C" and "RH" come back as "°C" and "%". The binary channel has an empty unit and Value
        // 0; its "1" shows in State, and its "ac" alarm shows as AlarmHi.
        Assert.Equal(new[] { (1, "°C", 19.5, false, true), (2, "%", 48.0, false, false), (3, "", 0.0, true, true) },
            v.VerifiedChans.ConvertAll(c => (c.ChNum, c.Unit, c.Value, c.IsBinary, c.AlarmHi)));
        Assert.True(v.VerifiedChans[2].State);
        Assert.Equal(("Closed", "Open"), (v.VerifiedChans[2].BinBit0, v.VerifiedChans[2].BinBit1));

        // "hi" is refused on a binary channel, and unit "K" is refused on an analog one.
        Assert.Throws<ParseException>(() => WebSensorXmlConverter.Parse(xml.Replace(">ac<", ">hi<"), out _));
        Assert.Throws<ParseException>(() => WebSensorXmlConverter.Parse(xml.Replace(">RH<", ">K<"), out _));
    }

    [Fact]
    public void MSxSampleTurnsItsDegreeSign()
    {
        // The unit is sent with MSxSoapDegreeSign and comes back with the normal degree sign.
        // Channel index 16 is accepted for MSx.
        string xml = Soap("InsertMSxSample", "soapMSx.xsd", Dyn("10",
            Channel("c", 16, Fields("e", "1", "n", "Tank", "u", ParserEncoding.MSxSoapDegreeSign + "C", "p", "5", "v", "4.25", "a", "no"))));
        var v = (MSxVerifier)Parse(xml, SoapMethodEnum.MSx);
        var ch = Assert.Single(v.VerifiedChans);
        Assert.Equal((16, "°C", 4.25), (ch.ChNum, ch.Unit, ch.Value));
    }

    [Fact]
    public void P2520Sample()
    {
        string xml = Soap("InsertP2520Sample", "soapP2520.xsd", Dyn("2520",
            Channel("c", 4, Fields("e", "1", "n", "Voltage", "u", "V", "p", "10", "v", "12.1", "a", "hi"))));
        var v = (P2520Verifier)Parse(xml, SoapMethodEnum.P2520);
        var ch = Assert.Single(v.VerifiedChans);
        // Alarm "hi" on channel 4 sets AlarmHi.
        Assert.Equal((4, "V", 12.1, true), (ch.ChNum, ch.Unit, ch.Value, ch.AlarmHi));
    }

    [Fact]
    public void GetQUWithOneAndTwoCodes()
    {
        // With Humidex, one code is enough, and the unit stays °C even when "F" is passed. Temp
        // needs a unit code, and "percent" is not one of its units; both cases throw
        // KeyNotFoundException.
        Assert.Equal(("Temperature", "°F"), Names(WebSensorXmlConverter.GetQU("Temp", "F")));
        Assert.Equal(("Humidex", "°C"), Names(WebSensorXmlConverter.GetQU("Humidex")));
        Assert.Equal(("Humidex", "°C"), Names(WebSensorXmlConverter.GetQU("Humidex", "F")));
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => WebSensorXmlConverter.GetQU("Temp"));
        Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => WebSensorXmlConverter.GetQU("Temp", "percent"));
    }

    private static (string, string) Names(WebSensorXmlConverter.QUInfo qu) => (qu.Quantity.Name, qu.Unit.Name);

    [Fact]
    public void ParserBaseAndEncoding()
    {
        // Returns the number after a leading c in either case. It returns 0 when there is no
        // number, the number is 0, a non-digit follows, or the letter is not c.
        Assert.Equal((3, 3, 0, 0, 0, 0), (ParserBase.CheckNodeIsC("c3"), ParserBase.CheckNodeIsC("C3"), ParserBase.CheckNodeIsC("c"),
            ParserBase.CheckNodeIsC("c0"), ParserBase.CheckNodeIsC("cx"), ParserBase.CheckNodeIsC("v3")));

        var doc = new XmlDocument();
        doc.LoadXml("<m><a>1</a><b>2</b><a>3</a></m>");
        // Returns the first of two same-named children. Names are matched case-sensitively, so "A"
        // throws a plain Exception.
        Assert.Equal("1", ParserBase.GetChildNodeByName(doc.DocumentElement, "a").InnerText);
        Assert.Throws<Exception>(() => ParserBase.GetChildNodeByName(doc.DocumentElement, "A"));

        Assert.Equal(('\u00df', '\u00b0'), (ParserEncoding.MSxSoapDegreeSign, ParserEncoding.DegreeSign));
        Assert.Equal(1252, ParserEncoding.Encoding.CodePage);
    }
}
