using System.Collections.Generic;

namespace WebSensorParser.Verifiers
{
    /// <summary>
    /// The device table of the P85xx family. It holds the P8xxx devices too, which are checked
    /// through it.
    /// </summary>
    public class P85xxDiag
    {
        private static readonly HashSet<ushort> Devices = new HashSet<ushort> { 8500, 8501, 8502, 8800, 8801, 8802 };

        private readonly ushort device;

        public P85xxDiag(ushort device)
        {
            this.device = device;
        }

        public void CheckDeviceIsSupported()
        {
            if (!Devices.Contains(device))
                throw new ParseException(GetType().Name + ": device " + device + " is not supported");
        }
    }
}
