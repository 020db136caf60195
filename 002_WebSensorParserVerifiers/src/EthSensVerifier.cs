using Melvitia.Utils.ConvertUtils;

namespace WebSensorParser.Verifiers
{
    /// <summary>
    /// Base of the TxHx verifiers: the common fields, and the alarm state of each channel as bit
    /// masks, channel N in bit N-1, as P8xxxVerifier keeps its own.
    /// </summary>
    public abstract class EthSensVerifier : SensVerifier
    {
        public byte AlarmsLo { get; private set; }
        public byte AlarmsHi { get; private set; }

        /// <summary>
        /// The second alarm of each channel, sent by V2 messages only.
        /// </summary>
        public byte Alarms2Lo { get; private set; }
        public byte Alarms2Hi { get; private set; }

        protected void CheckAll(string passKey, string device, string timer, string alarms)
        {
            CheckSnDevTimer(passKey, device, timer);
            CheckAlarms(alarms, nameof(alarms), out byte lo, out byte hi);
            AlarmsLo = lo;
            AlarmsHi = hi;
        }

        protected void CheckAllV2(string passKey, string device, string timer, string alarms1, string alarms2)
        {
            CheckAll(passKey, device, timer, alarms1);
            CheckAlarms(alarms2, nameof(alarms2), out byte lo, out byte hi);
            Alarms2Lo = lo;
            Alarms2Hi = hi;
        }

        /// <summary>
        /// The alarm states of the channels in order, comma separated: "no", "lo" or "hi" each, for
        /// example "no,hi,no".
        /// </summary>
        private static void CheckAlarms(string input, string name, out byte lo, out byte hi)
        {
            lo = 0;
            hi = 0;
            string[] states = ParseHelper.String(input, name, 2, 23, "^(no|lo|hi)(,(no|lo|hi)){0,7}$").Split(',');
            for (int i = 0; i < states.Length; i++)
            {
                lo = (byte)Numerics.SetBit(lo, i, states[i] == "lo");
                hi = (byte)Numerics.SetBit(hi, i, states[i] == "hi");
            }
        }
    }
}
