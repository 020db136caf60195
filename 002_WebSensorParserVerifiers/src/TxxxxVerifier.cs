namespace WebSensorParser.Verifiers
{
    public class TxxxxVerifier : TxHxNoCO2Verifier
    {
        /// <summary>
        /// Made public so TxxxxParser can call the protected base overload.
        /// </summary>
        public void CheckAll(string passKey, string device, string alarms, string tempU, string timer,
            string compType, string pressureU, string temp, string relHum, string compQuant, string pressure)
        {
            base.CheckAll(passKey, device, alarms, tempU, timer, compType, pressureU, temp, relHum, compQuant, pressure);
        }


    }

}
