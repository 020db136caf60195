using System;
using System.Collections.Generic;
using static WebSensorParserNetStd.Converters.WebSensorXmlConverter;

namespace WebSensorParser.Verifiers
{
    /// <summary>
    /// Base of the verifiers: the serial number, device and timer of every message, and the checks
    /// of values, units and computed quantities against the converter's quantity and unit codes.
    /// </summary>
    public abstract class SensVerifier
    {
        public const string NOT_AVAILABLE_ABBR = "n/a";

        /// <summary>
        /// The quantities a TxHx device may compute from temperature and humidity.
        /// </summary>
        private static readonly string[] CompTypeCodes = { QCODE_DewPoint, QCODE_AbsHum, QCODE_SpecHum, QCODE_MixPro, QCODE_SpecEnt, QCODE_Humidex };

        public string PassKey { get; private set; }
        public int Device { get; private set; }
        public int Timer { get; private set; }

        /// <summary>
        /// Check SN & Timer & check&set Device. The device code must fit a ushort, because the
        /// parsers narrow it to one for their device tables.
        /// </summary>
        protected void CheckSnDevTimer(string passKey, string device, string timer)
        {
            PassKey = ParseHelper.String(passKey, nameof(passKey), 1, 16, "^[0-9A-Za-z]+$");
            int dev = ParseHelper.StringToInt(device, nameof(device));
            if (dev < ushort.MinValue || dev > ushort.MaxValue)
                throw new ParseException("Device code out of range: " + device);
            Device = dev;
            Timer = ParseHelper.StringToInt(timer, nameof(timer));
        }

        public static double CheckValue(string value, string name)
        {
            return ParseHelper.StringToDouble(value, name);
        }

        /// <summary>
        /// Returns the unit code (C or F), or n/a for a device without temperature.
        /// </summary>
        public static string CheckTempU(string input)
        {
            return CheckUnitCode(QCODE_Temp, input, "tempU");
        }

        /// <summary>
        /// Returns the unit code (hPa, PSI, ...), or n/a for a device without pressure.
        /// </summary>
        public static string CheckPressureU(string input)
        {
            return CheckUnitCode(QCODE_Press, input, "pressureU");
        }

        private static string CheckUnitCode(string qCode, string input, string name)
        {
            if (input != NOT_AVAILABLE_ABBR && !Allows(qCode, input))
                throw new ParseException("Bad unit in '" + name + "': " + input);
            return input;
        }

        /// <summary>
        /// True when the converter's table lets the quantity be given in the unit.
        /// </summary>
        private static bool Allows(string qCode, string uCode)
        {
            try
            {
                return GetQU(qCode, uCode).Unit == UnitsByCodes[uCode];
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// The computed quantity comes as its code (DewPoint, AbsHum, SpecHum, MixPro, SpecEnt,
        /// Humidex) or n/a. One that is given in a temperature unit must allow the temperature's
        /// unit: Humidex only in C.
        /// </summary>
        public static void CheckCompType(string compType, string tempU, out string cdbCode, out string name)
        {
            cdbCode = NOT_AVAILABLE_ABBR;
            name = NOT_AVAILABLE_ABBR;
            if (compType == NOT_AVAILABLE_ABBR)
                return;
            if (Array.IndexOf(CompTypeCodes, compType) < 0)
                throw new ParseException("Unknown computed quantity: " + compType);
            if (Allows(compType, UCODE_C) && !Allows(compType, tempU))
                throw new ParseException("Computed quantity " + compType + " does not allow the temperature unit " + tempU);
            cdbCode = compType;
            name = GetQU(compType, UCODE_C).Quantity.Name;
        }

        /// <summary>
        /// The units must fit what the device measures: a temperature unit only with temperature, a
        /// pressure unit only with pressure, a computed quantity only with temperature and humidity.
        /// </summary>
        public static void VerifyTxHxUnitQuantCodes(bool hasTemp, bool hasRelHum, bool hasPressure,
            string tempU, string compTypeCDB, string pressureU)
        {
            if (hasTemp != Allows(QCODE_Temp, tempU))
                throw new ParseException("Temperature unit '" + tempU + "' does not fit the device");
            if (hasPressure != Allows(QCODE_Press, pressureU))
                throw new ParseException("Pressure unit '" + pressureU + "' does not fit the device");
            if (compTypeCDB != NOT_AVAILABLE_ABBR && !(hasTemp && hasRelHum))
                throw new ParseException("Computed quantity '" + compTypeCDB + "' does not fit the device");
        }
    }
}
