using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace WebSensorParser.Verifiers
{
  public static class ParserBase
  {
    public static XmlNode GetChildNodeByName(XmlNode node, string name)
    {
      // The first child whose LocalName matches wins; later duplicates are ignored. The match is
      // case-sensitive and ignores namespace.
      foreach (XmlNode cnode in node.ChildNodes)
        if (cnode.LocalName == name)
          return cnode;
      // A plain Exception is thrown here; the Parse methods wrap it in a ParseException.
      throw new Exception("Node '" + name + "' not found.");
    }

    /// <summary>
    /// Returns 0 if node is not of type 'cN', returns N (!=0) otherwise.
    /// </summary>
    public static int CheckNodeIsC(string ANodeName)
    {
      if (ANodeName.Length < 2)
        return 0;
      // The match ignores case, so "C3" is treated the same as "c3".
      if (ANodeName.ToLower()[0] != 'c')
        return 0;
      // The suffix must parse as an int, so "c", "cx" or "c1a" all give 0; "c0" also gives 0 and
      // is treated as not a channel.
      if (!int.TryParse(ANodeName.Substring(1), out int result))
        return 0;
      return result;
    }

  }


  public static class ParserEncoding
  {
    static ParserEncoding()
    {
      Encoding encoding = System.Text.CodePagesEncodingProvider.Instance.GetEncoding(1252);
      // Falls back to code page 28591 only if 1252 is not single-byte, so byte-wise decoding stays
      // one byte per char.
      if (!encoding.IsSingleByte)
        encoding = System.Text.Encoding.GetEncoding(28591);
      Encoding = encoding;
      // 0xDF is decoded through the chosen single-byte encoding; in code page 1252 and in Latin-1
      // that byte decodes to the same character, so the result does not depend on which one was
      // picked.
      MSxSoapDegreeSign = encoding.GetString(new byte[] { 0xdf })[0];
      DegreeSign = '°';
    }

    public static Encoding Encoding { get; private set; }
    public static char MSxSoapDegreeSign { get; private set; }  // char = 223 = UPPERC_SZLIG (MSx SOAP specific)
    public static char DegreeSign { get; private set; }
  }

  class SensQuantity
  {
  }

  public static class P8xxxBinInParser
  {
    /**
     * Returns true and out params if node is 'c' or 'b'.
     * Throws error on malformed input.
     */
    private static bool CheckChNode(XmlNode node, out bool isBin, out int chNum)
    {
      isBin = false;
      chNum = -1;
      string cname = node.LocalName.ToLower();
      // The name is lower-cased, so "C"/"B" are accepted too; any other child is skipped without
      // error.
      if (!(cname == "c" || cname == "b"))
        return false;
      isBin = cname == "b";

      // Null-conditional access covers nodes whose Attributes collection is null.
      if (node.Attributes?["i"] == null)
        throw new ParseException("Channel element must have 's' attribute");

      chNum = ParseHelper.StringToInt(node.Attributes["i"].Value, "channel node 'i' attribute");

      return true;
    }

    /// <param name="methodNode">messageSummary node</param>
    /// <exception cref="ParseException">Thrown on any fault (malformed XMLish input)</exception>
    public static P8xxxBinInVerifier Parse(XmlNode methodNode)
    {
      try
      {
        var v = new P8xxxBinInVerifier();
        // Analog channels pass their value as the text value ("v"), because CheckValue reads only
        // textVal. Binary channels pass "v" in the unused slot and an empty text value.
        foreach (XmlNode chch in methodNode.ChildNodes)
          if (CheckChNode(chch, out bool isBin, out int chNum))
            if (!isBin)
              v.SetSoapChanPars(chNum, // int chNum,
              ParserBase.GetChildNodeByName(chch, "e").InnerText, // string soapEnabled,
              ParserBase.GetChildNodeByName(chch, "n").InnerText, // string soapName,
              ParserBase.GetChildNodeByName(chch, "u").InnerText, // string soapUnit,
              ParserBase.GetChildNodeByName(chch, "p").InnerText, // string soapPeriod,
              "", // string soapBinBit0,
              "", // string soapBinBit1,
              "0", // string soapBinary,
              "", // string soapBinText0,
              ParserBase.GetChildNodeByName(chch, "v").InnerText, // string soapTextVal,
              "0", // string soapUnused,
              ParserBase.GetChildNodeByName(chch, "a").InnerText); // string soapAlarm
            else
              v.SetSoapChanPars(chNum, // int chNum,
              ParserBase.GetChildNodeByName(chch, "e").InnerText, // string soapEnabled,
              ParserBase.GetChildNodeByName(chch, "n").InnerText, // string soapName,
              "", // string soapUnit,
              "0", // string soapPeriod,
              ParserBase.GetChildNodeByName(chch, "b0").InnerText, // string soapBinBit0,
              ParserBase.GetChildNodeByName(chch, "b1").InnerText, // string soapBinBit1,
              "1", // string soapBinary,
              "", // string soapBinText0,
              "", // string soapTextVal,
              ParserBase.GetChildNodeByName(chch, "v").InnerText, // string soapUnused,
              ParserBase.GetChildNodeByName(chch, "a").InnerText); // string soapAlarm
        v.CheckAll(
          ParserBase.GetChildNodeByName(methodNode, "sn").InnerText, // string passKey,
          ParserBase.GetChildNodeByName(methodNode, "kind").InnerText, // string device,
          ParserBase.GetChildNodeByName(methodNode, "tmr").InnerText); // string timer

        // currently the logic from P85xx is not changed to take P8x into account.
        // Therefore, to make this work, we must create "P85xx" instance to check supported device.
        var p85xx = new P85xxDiag((ushort)v.Device);
        // Device support is checked only after CheckAll, since v.Device is set by it.
        p85xx.CheckDeviceIsSupported();

        return v;
      }
      catch (ParseException) { throw; }
      catch (Exception e) { throw new ParseException("Failed to parse: " + e.Message, e); }
    }

  }


  public class P8xxxBinInVerifier : DynSensVerifierBase
  {
    public override int LastChNum { get { return 10; } }

    protected override bool AcceptsBinary { get { return true; } }

    /// <summary>
    /// ONLY THIS THIS LOGIC has been added:
    ///  - RH -> %
    ///  - n/a (for binaries) -> ""
    /// </summary>
    protected override string CheckUnit(string input, int chNum, bool isBinary)
    {
      if (isBinary)
        return ""; // Ok no unit specified for binaries

      // The regex allows only C, F, RH or n/a in any case; n/a maps to an empty unit.
      string unit = ParseHelper.String(input, "channel[" + chNum + "].unit", 0, 10, "^(C|F|RH|[nN]/[aA])$");
      if (unit == "C")
        return "°C";
      if (unit == "F")
        return "°F";
      if (unit == "RH") // n/a is by default ""
        return "%";
      return "";
    }

    /// <summary>
    /// NEW FOR BININPARSER
    /// </summary>
    protected override double CheckValue(string floatVal, string textVal, int chNum)
    {
      return ParseHelper.StringToDouble(textVal, "channel[" + chNum + "].textVal");
    }

    /// <summary>
    /// NEW (not present in v3)
    /// </summary>
    protected override void CheckAlarm(string input, int chNum, bool isBinary, out bool alarmLo, out bool alarmHi)
    {
      if (!isBinary)
      { // as per base
        base.CheckAlarm(input, chNum, isBinary, out alarmLo, out alarmHi);
        return;
      }
      // From here: isBinary is always true.

      ParseHelper.CheckString(input, "channel[" + chNum + "].alarm", 2, 2, "^(no|ac)$");
      alarmLo = false; // Not even defined
      // Binary channels report only a high alarm, and only for "ac"; the low alarm is always
      // false.
      alarmHi = input == "ac";
    }

  }

  public class P8xxxParser
  {
    /// <param name="methodNode">messageSummary node</param>
    /// <exception cref="ParseException">Thrown on any fault (malformed XMLish input)</exception>
    public static P8xxxVerifier Parse(XmlNode methodNode)
    {
      try
      {
        var v = new P8xxxVerifier();
        foreach (XmlNode chch in methodNode.ChildNodes)
          if (ParserBase.CheckNodeIsC(chch.LocalName) != 0)
            v.SetSoapChanPars(
                    ParserBase.CheckNodeIsC(chch.LocalName),
                    ParserBase.GetChildNodeByName(chch, "v").InnerText, // soapValue
                    ParserBase.GetChildNodeByName(chch, "u").InnerText, // soapUnit
                    ParserBase.GetChildNodeByName(chch, "a").InnerText, // soapAlarm
                    ParserBase.GetChildNodeByName(chch, "e").InnerText); // soapEnabled
        v.CheckAll(
            ParserBase.GetChildNodeByName(methodNode, "sn").InnerText, // string passKey,
            ParserBase.GetChildNodeByName(methodNode, "kind").InnerText, // string device,
            ParserBase.GetChildNodeByName(methodNode, "tmr").InnerText); // string timer

        // currently the logic from P85xx is not changed to take P8x into account.
        // Therefore, to make this work, we must create "P85xx" instance to check supported device.
        var p85xx = new P85xxDiag((ushort)v.Device);
        p85xx.CheckDeviceIsSupported();

        return v;
      }
      catch (ParseException) { throw; }
      catch (Exception e) { throw new ParseException("Failed to parse: " + e.Message, e); }
    }

  }

  /// <summary>
  /// Returned by P8xxxParser.Parse
  /// </summary>
  public class P8xxxVerifier : SensVerifier
  {
    public const int FIRSTS_CH_NUM = 1;
    public const int LAST_CH_NUM = 5;

    public List<VerifiedChan> VerifiedChans { get; private set; } = new List<VerifiedChan>();

    public byte AlarmsLo { get; protected set; }
    public byte AlarmsHi { get; protected set; }

    public class SoapChan
    {
      public int ChNum { get; set; }
      public string V { get; set; }
      public string U { get; set; }
      public string A { get; set; }
      public string E { get; set; }
    }

    public class VerifiedChan
    {
      public int ChNum { get; set; }
      public double Value { get; set; }
      public string QCode { get; set; }
      public string UCode { get; set; }
    }

    private readonly Dictionary<int, SoapChan> SoapChans = new Dictionary<int, SoapChan>();

    private void CheckChanNum(int chNum)
    {
      // Valid channel numbers run from 1 to 5, both inclusive; a "c0" node is never passed here
      // because CheckNodeIsC returns 0 for it.
      if (chNum < FIRSTS_CH_NUM || chNum > LAST_CH_NUM)
        throw new ParseException(String.Format("{0}: Channel number out of range: {1}", "MSxVerifier", chNum));
    }

    public void SetSoapChanPars(int chNum, string v, string u, string a, string e)
    {
      CheckChanNum(chNum);
      // A repeated channel number is rejected rather than overwritten, so a message cannot define
      // the same channel twice.
      if (SoapChans.ContainsKey(chNum))
        throw new ParseException(String.Format("{0}: Data for channel {1} already set.", "P8xxxVerifier", chNum));
      SoapChans.Add(chNum, new SoapChan() { ChNum = chNum, V = v, U = u, A = a, E = e });
    }

    public virtual void CheckAll(string passKey, string device, string timer)
    {
      // Check SN & Timer & check&set Device
      CheckSnDevTimer(passKey, device, timer);

      bool check = false;
      // Alarm masks are reset here because CheckAll rebuilds them from scratch on every call.
      AlarmsLo = 0;
      AlarmsHi = 0;
      // Disabled channels are skipped before their value, unit or alarm is validated, so malformed
      // data in them is accepted.
      foreach (var sc in SoapChans.Values)
        if (ParseHelper.String01ToBoolStrict(sc.E, "channel[" + sc.ChNum + "].Enabled"))
        {
          var vc = new VerifiedChan() { ChNum = sc.ChNum };
          vc.Value = SensVerifier.CheckValue(sc.V, "channel[" + sc.ChNum + "].Value");

          ParseHelper.CheckString(sc.U, "channel[" + sc.ChNum + "].Unit", 1, 3, "^((C)|(F)|(RH)|(n/a))$");
          switch (sc.U.ToLower())
          {
            case "c":
              vc.QCode = "P8xTemp";
              vc.UCode = "C";
              break;
            case "f":
              vc.QCode = "P8xTemp";
              vc.UCode = "F";
              break;
            case "rh":
              vc.QCode = "P8xRelHum";
              vc.UCode = "percent";
              break;
            default:
              vc.QCode = SensVerifier.NOT_AVAILABLE_ABBR;
              vc.UCode = SensVerifier.NOT_AVAILABLE_ABBR;
              break;
          }

          // Only channels with a known unit count toward the result; an "n/a" unit is still
          // checked but the channel is dropped, and its alarm is never parsed.
          if (vc.QCode != SensVerifier.NOT_AVAILABLE_ABBR && vc.UCode != SensVerifier.NOT_AVAILABLE_ABBR)
          {
            VerifiedChans.Add(vc);
            check = true; // At least one proper channel
            var al = ParseHelper.String(sc.A, "channel[" + sc.ChNum + "].alarm", 2, 2, "^(no|hi|lo)$");
            // Channel N maps to bit N-1, so channels 1..5 use bits 0..4 and fit in a byte; "lo"
            // sets the bit here and any other alarm value clears it.
            AlarmsLo = (byte)Melvitia.Utils.ConvertUtils.Numerics.SetBit(AlarmsLo, sc.ChNum - 1, al == "lo");
            AlarmsHi = (byte)Melvitia.Utils.ConvertUtils.Numerics.SetBit(AlarmsHi, sc.ChNum - 1, al == "hi");
          }
        }
      // Throws when no enabled channel has a known unit; this includes messages that have no
      // channel elements at all.
      if (!check)
        throw new ParseException("No channel was set");
    }
  }
}
