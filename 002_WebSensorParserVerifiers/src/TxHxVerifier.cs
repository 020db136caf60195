/*
 * Checks the text fields that the TxHx message variants share: temperature unit, compensation type
 * and three numeric readings. Passkey, device, timer and alarms go to the base overloads. The two
 * CheckAll entry points differ only in passing one alarms field or two to the base class; both
 * then run CheckPart. Subclasses call these protected methods and read the results from the public
 * properties, which keep 999.9 or "n/a" until CheckPart has run.
 */
namespace WebSensorParser.Verifiers
{
    public class TxHxVerifier : EthSensVerifier
    {
        public double Temp { get; private set; } = 999.9;
        public double RelHum { get; private set; } = 999.9;
        public double CompQuant { get; private set; } = 999.9;

        public string TempU { get; private set; } = "n/a";
        public string CompTypeCDB { get; private set; } = "n/a";
        public string CompType { get; private set; } = "n/a";

        /// <summary>
        /// TempU is set first because CheckCompType receives it as an argument. Swapping these
        /// lines would hand CheckCompType the initial "n/a" instead of the checked unit.
        /// </summary>
        private void CheckPart(string tempU, string compType, string temp, string relHum, string compQuant)
        {
            TempU = SensVerifier.CheckTempU(tempU);
            // The results pass through locals because C# does not allow a property as an out
            // argument.
            SensVerifier.CheckCompType(compType, TempU, out string CompTypeCDBLocal, out string CompTypeLocal);
            CompTypeCDB = CompTypeCDBLocal;
            CompType = CompTypeLocal;
            Temp = SensVerifier.CheckValue(temp, nameof(Temp));
            RelHum = SensVerifier.CheckValue(relHum, nameof(RelHum));
            CompQuant = SensVerifier.CheckValue(compQuant, nameof(CompQuant));
        }

        /// <summary>
        /// Turns a 0/1 text field into a bool through ParseHelper, forwarding the field name with
        /// the input.
        /// </summary>
        protected static bool CheckBinValue(string input, string name)
        {
            return ParseHelper.String01ToBool(input, name);
        }
        
        protected void CheckAll(string passKey, string device, string alarms, string tempU, string timer,
            string compType, string temp, string relHum, string compQuant)
        {
            // The base overload is called with timer ahead of alarms, which differs from this
            // method's own parameter order.
            CheckAll(passKey, device, timer, alarms);
            CheckPart(tempU, compType, temp, relHum, compQuant);
        }

        protected void CheckAllV2(string passKey, string device, 
            string alarms1, string alarms2, string tempU, string timer,
            string compType, string temp, string relHum, string compQuant)
        {
            CheckAllV2(passKey, device, timer, alarms1, alarms2);
            CheckPart(tempU, compType, temp, relHum, compQuant);
        }

    }


}
