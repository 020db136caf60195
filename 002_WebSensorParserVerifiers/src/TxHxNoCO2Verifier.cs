/*
 * Adds a pressure reading and its unit to the TxHx field checks. Both CheckAll variants first run
 * the inherited checks for the common fields, then CheckPart parses the pressure. After parsing is
 * done, VerifyUnitQuantCodes tells the shared unit check which of temperature, humidity and
 * pressure the diag reports. It also passes the three parsed unit strings, then keeps the diag.
 */
namespace WebSensorParser.Verifiers
{
    public class TxHxNoCO2Verifier : TxHxVerifier
    {
        public double Pressure { get; private set; } = -999.9;
        public string PressureU { get; private set; } = "n/a";
        public TxHxDiag Diag { get; private set; }

        private void CheckPart(string pressureU, string pressure)
        {
            PressureU = SensVerifier.CheckPressureU(pressureU);
            Pressure = SensVerifier.CheckValue(pressure, "pressure");
        }

        protected void CheckAll(string passKey, string device, string alarms, string tempU, 
            string timer, string compType, string pressureU, string temp, string relHum, string compQuant, string pressure)
        {
            CheckAll(passKey, device, alarms, tempU, timer, compType, temp, relHum, compQuant);
            CheckPart(pressureU, pressure);
        }

        protected void CheckAllV2(string passKey, string device, string alarms1, string alarms2, string tempU,
            string timer, string compType, string pressureU, string temp, string relHum, string compQuant, string pressure)
        {
            CheckAllV2(passKey, device, alarms1, alarms2, tempU, timer, compType, temp, relHum, compQuant);
            CheckPart(pressureU, pressure);
        }

        /// <summary>
        /// Reads TempU, CompTypeCDB and PressureU, so it must follow CheckAll or CheckAllV2; before
        /// that they still hold "n/a". Diag is assigned only after the unit check returns.
        /// </summary>
        public void VerifyUnitQuantCodes(TxHxDiag diag)
        {
            SensVerifier.VerifyTxHxUnitQuantCodes(diag.HasQuantity(TxHxDiag.QuantityEnum.Temp), 
                diag.HasQuantity(TxHxDiag.QuantityEnum.RelHum), diag.HasQuantity(TxHxDiag.QuantityEnum.Pressure),
                TempU, CompTypeCDB, PressureU);
            Diag = diag;
        }

    }
    

}
