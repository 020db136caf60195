/*
 * Describes which device codes a TxHx family supports and what each measures; a subclass hands its
 * own static table to the base, and the base answers whether the code it was built with is in that
 * table and measures a given quantity.
 */
using System;
using System.Collections.Generic;

namespace WebSensorParser.Verifiers
{
    /// <summary>
    /// The device table of a TxHx family: each device code with the quantities it measures.
    /// </summary>
    public abstract class TxHxDiag
    {
        public enum QuantityEnum
        {
            Temp,
            RelHum,
            Pressure
        }

        private readonly ushort device;
        private readonly Dictionary<ushort, QuantityEnum[]> devices;

        protected TxHxDiag(ushort device, Dictionary<ushort, QuantityEnum[]> devices)
        {
            this.device = device;
            // The table is shared, not copied: all instances of one subclass read the same static
            // dictionary.
            this.devices = devices;
        }

        public bool HasQuantity(QuantityEnum quantity)
        {
            // An unknown device gives false here rather than an exception, so
            // CheckDeviceIsSupported is what rejects it; for example TxxxxDiag(5501) has RelHum
            // but not Pressure.
            return devices.TryGetValue(device, out QuantityEnum[] quantities) && Array.IndexOf(quantities, quantity) >= 0;
        }

        public void CheckDeviceIsSupported()
        {
            if (!devices.ContainsKey(device))
                throw new ParseException(GetType().Name + ": device " + device + " is not supported");
        }
    }

    /// <summary>
    /// The Tx5xx and Hx5xx devices without CO2.
    /// </summary>
    public class TxxxxDiag : TxHxDiag
    {
        private static readonly Dictionary<ushort, QuantityEnum[]> Devices = new Dictionary<ushort, QuantityEnum[]>
        {
            { 5500, new[] { QuantityEnum.Temp } },
            { 5501, new[] { QuantityEnum.Temp, QuantityEnum.RelHum } },
            { 5502, new[] { QuantityEnum.Temp, QuantityEnum.RelHum, QuantityEnum.Pressure } },
            { 5503, new[] { QuantityEnum.Pressure } },
        };

        public TxxxxDiag(ushort device) : base(device, Devices)
        {
        }
    }

    /// <summary>
    /// The Tx5xx and Hx5xx devices with CO2.
    /// </summary>
    public class TxxxxCO2Diag : TxHxDiag
    {
        /// <summary>
        /// 5520 is supported yet has an empty list, so HasQuantity returns false for it whatever
        /// the quantity.
        /// </summary>
        private static readonly Dictionary<ushort, QuantityEnum[]> Devices = new Dictionary<ushort, QuantityEnum[]>
        {
            { 5520, new QuantityEnum[0] },
            { 5521, new[] { QuantityEnum.Temp, QuantityEnum.RelHum } },
        };

        public TxxxxCO2Diag(ushort device) : base(device, Devices)
        {
        }
    }
}
