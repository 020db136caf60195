/*
 * Makes the protected pressure-aware checks of TxHxNoCO2Verifier public so that TxxxxParser can
 * call them.
 */
namespace WebSensorParser.Verifiers
{
    public class TxxxxVerifier : TxHxNoCO2Verifier
    {
        public void CheckAll(string passKey, string device, string alarms, string tempU, string timer,
            string compType, string pressureU, string temp, string relHum, string compQuant, string pressure)
        {
            // The base. prefix is required: this method has the same signature, so an unqualified
            // call would recurse into itself.
            base.CheckAll(passKey, device, alarms, tempU, timer, compType, pressureU, temp, relHum, compQuant, pressure);
        }

        /// <summary>
        /// The same for the V2 messages, which send two alarm fields.
        /// </summary>
        public void CheckAllV2(string passKey, string device, string alarms1, string alarms2, string tempU, string timer,
            string compType, string pressureU, string temp, string relHum, string compQuant, string pressure)
        {
            base.CheckAllV2(passKey, device, alarms1, alarms2, tempU, timer, compType, pressureU, temp, relHum, compQuant, pressure);
        }


    }

}
