/*
 * Adds an integer CO2 reading and three 0/1 level flags to the TxHx checks. The public CheckAll
 * variants first run the inherited protected checks, then CheckPart. VerifyUnitQuantCodes reuses
 * the shared TxHx unit check with the pressure flag off and an empty pressure unit, because this
 * class has no pressure field. It stores the diag afterwards.
 */
namespace WebSensorParser.Verifiers
{
    public class TxxxxCO2Verifier : TxHxVerifier
    {
        public int CO2 { get; private set; }
        public bool Lev1 { get; private set; }
        public bool Lev2 { get; private set; }
        public bool Lev3 { get; private set; }
        
        /// <summary>
        /// CO2 is read as an integer through ParseHelper.StringToInt, unlike the double readings of
        /// the base class.
        /// </summary>
        protected void CheckCO2Value(string value)
        {
            CO2 = ParseHelper.StringToInt(value, nameof(CO2));
        }
        public TxHxDiag Diag { get; private set; }

        /// <summary>
        /// Must follow CheckAll or CheckAllV2 because it reads TempU and CompTypeCDB. Diag stays
        /// unset if the unit check throws.
        /// </summary>
        public void VerifyUnitQuantCodes(TxHxDiag diag)
        {
            SensVerifier.VerifyTxHxUnitQuantCodes(diag.HasQuantity(TxHxDiag.QuantityEnum.Temp), diag.HasQuantity(TxHxDiag.QuantityEnum.RelHum), 
                false, TempU, CompTypeCDB, "");
            Diag = diag;
        }

        /// <summary>
        /// Each level flag must be 0/1 text; the name passed with it is the property's name.
        /// </summary>
        private void CheckPart(string ACO2, string lev1, string lev2, string lev3)
        {
            CheckCO2Value(ACO2);
            Lev1 = CheckBinValue(lev1, nameof(Lev1));
            Lev2 = CheckBinValue(lev2, nameof(Lev2));
            Lev3 = CheckBinValue(lev3, nameof(Lev3));
        }
        /// <summary>
        /// Public entry used by TxxxxCO2Parser. The nine-argument call resolves to the inherited
        /// protected overload, and the CO2 fields are checked only if that call returns.
        /// </summary>
        public void CheckAll(string passKey, string device, string alarms, string tempU, string timer,
            string compType, string temp, string relHum, string compQuant,
            string co2, string lev1, string lev2, string lev3)
        {
            CheckAll(passKey, device, alarms, tempU, timer, compType, temp, relHum, compQuant);
            CheckPart(co2, lev1, lev2, lev3);
        }

        public void CheckAllV2(string passKey, string device, string alarms1, string alarms2, string tempU, string timer,
            string compType, string temp, string relHum, string compQuant,
            string co2, string lev1, string lev2, string lev3)
        {
            CheckAllV2(passKey, device, alarms1, alarms2, tempU, timer,
                compType, temp, relHum, compQuant);
            CheckPart(co2, lev1, lev2, lev3);
        }
        
    }

}
