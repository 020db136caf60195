using System;
using System.Collections.Generic;
using System.Xml;

namespace WebSensorParser.Verifiers
{
    /// <summary>
    /// Base of the verifiers whose messages list channels, numbered from 1 to LastChNum. The base
    /// reads a channel's value from the slot soapUnused (floatVal), where a binary channel brings
    /// its state too.
    /// </summary>
    public abstract class DynSensVerifierBase : SensVerifier
    {
        public abstract int LastChNum { get; }

        protected virtual bool AcceptsBinary { get { return false; } }

        private class SoapChan
        {
            public string Enabled, Name, Unit, Period, BinBit0, BinBit1, Binary, TextVal, FloatVal, Alarm;
        }

        public class VerifiedChan
        {
            public int ChNum { get; set; }
            public string Name { get; set; }
            public string Unit { get; set; }
            public int Period { get; set; }
            public bool IsBinary { get; set; }
            public double Value { get; set; }
            public bool State { get; set; }
            public string BinBit0 { get; set; }
            public string BinBit1 { get; set; }
            public bool AlarmLo { get; set; }
            public bool AlarmHi { get; set; }
        }

        private readonly SortedDictionary<int, SoapChan> SoapChans = new SortedDictionary<int, SoapChan>();

        public List<VerifiedChan> VerifiedChans { get; private set; } = new List<VerifiedChan>();

        public void SetSoapChanPars(int chNum, string soapEnabled, string soapName, string soapUnit, string soapPeriod,
            string soapBinBit0, string soapBinBit1, string soapBinary, string soapBinText0, string soapTextVal,
            string soapUnused, string soapAlarm)
        {
            if (chNum < 1 || chNum > LastChNum)
                throw new ParseException(String.Format("{0}: Channel number out of range: {1}", GetType().Name, chNum));
            if (SoapChans.ContainsKey(chNum))
                throw new ParseException(String.Format("{0}: Data for channel {1} already set.", GetType().Name, chNum));
            SoapChans.Add(chNum, new SoapChan()
            {
                Enabled = soapEnabled, Name = soapName, Unit = soapUnit, Period = soapPeriod, BinBit0 = soapBinBit0,
                BinBit1 = soapBinBit1, Binary = soapBinary, TextVal = soapTextVal, FloatVal = soapUnused, Alarm = soapAlarm
            });
        }

        /// <summary>
        /// A unit as the device writes it, at most 10 characters.
        /// </summary>
        protected virtual string CheckUnit(string input, int chNum, bool isBinary)
        {
            return ParseHelper.String(input, "channel[" + chNum + "].unit", 0, 10, "^.*$");
        }

        protected virtual double CheckValue(string floatVal, string textVal, int chNum)
        {
            return ParseHelper.StringToDouble(floatVal, "channel[" + chNum + "].floatVal");
        }

        protected virtual void CheckAlarm(string input, int chNum, bool isBinary, out bool alarmLo, out bool alarmHi)
        {
            string alarm = ParseHelper.String(input, "channel[" + chNum + "].alarm", 2, 2, "^(no|lo|hi)$");
            alarmLo = alarm == "lo";
            alarmHi = alarm == "hi";
        }

        /// <summary>
        /// Checks the common fields, then each enabled channel; a disabled one is skipped unchecked.
        /// </summary>
        public void CheckAll(string passKey, string device, string timer)
        {
            CheckSnDevTimer(passKey, device, timer);
            VerifiedChans.Clear();
            foreach (var sc in SoapChans)
            {
                string ch = "channel[" + sc.Key + "]";
                if (!ParseHelper.String01ToBoolStrict(sc.Value.Enabled, ch + ".enabled"))
                    continue;
                var vc = new VerifiedChan() { ChNum = sc.Key, Name = sc.Value.Name };
                vc.IsBinary = ParseHelper.String01ToBoolStrict(sc.Value.Binary, ch + ".binary");
                if (vc.IsBinary && !AcceptsBinary)
                    throw new ParseException(ch + ": binary channels are not accepted");
                vc.Unit = CheckUnit(sc.Value.Unit, sc.Key, vc.IsBinary);
                vc.Period = ParseHelper.StringToInt(sc.Value.Period, ch + ".period");
                if (vc.IsBinary)
                {
                    vc.State = ParseHelper.String01ToBoolStrict(sc.Value.FloatVal, ch + ".state");
                    vc.BinBit0 = sc.Value.BinBit0;
                    vc.BinBit1 = sc.Value.BinBit1;
                }
                else
                    vc.Value = CheckValue(sc.Value.FloatVal, sc.Value.TextVal, sc.Key);
                CheckAlarm(sc.Value.Alarm, sc.Key, vc.IsBinary, out bool alarmLo, out bool alarmHi);
                vc.AlarmLo = alarmLo;
                vc.AlarmHi = alarmHi;
                VerifiedChans.Add(vc);
            }
        }
    }

    /// <summary>
    /// Reads the channel lists of the P85xx, MSx and P2520 messages: sn, kind and tmr, and a "c"
    /// element a channel, numbered by its attribute "i", holding e (enabled), n (name), u (unit),
    /// p (period), v (value) and a (alarm).
    /// </summary>
    internal static class DynSensParser
    {
        internal static T Parse<T>(XmlNode methodNode, T v) where T : DynSensVerifierBase
        {
            try
            {
                foreach (XmlNode chch in methodNode.ChildNodes)
                    if (chch.LocalName == "c")
                        v.SetSoapChanPars(ParseHelper.StringToInt(chch.Attributes?["i"]?.Value, "channel node 'i' attribute"),
                            ParserBase.GetChildNodeByName(chch, "e").InnerText, // string soapEnabled,
                            ParserBase.GetChildNodeByName(chch, "n").InnerText, // string soapName,
                            ParserBase.GetChildNodeByName(chch, "u").InnerText, // string soapUnit,
                            ParserBase.GetChildNodeByName(chch, "p").InnerText, // string soapPeriod,
                            "", "", "0", "", "", // soapBinBit0, soapBinBit1, soapBinary, soapBinText0, soapTextVal
                            ParserBase.GetChildNodeByName(chch, "v").InnerText, // string soapUnused (the value),
                            ParserBase.GetChildNodeByName(chch, "a").InnerText); // string soapAlarm
                v.CheckAll(
                    ParserBase.GetChildNodeByName(methodNode, "sn").InnerText, // string passKey,
                    ParserBase.GetChildNodeByName(methodNode, "kind").InnerText, // string device,
                    ParserBase.GetChildNodeByName(methodNode, "tmr").InnerText); // string timer
                return v;
            }
            catch (ParseException) { throw; }
            catch (Exception e) { throw new ParseException("Failed to parse: " + e.Message, e); }
        }
    }
}
