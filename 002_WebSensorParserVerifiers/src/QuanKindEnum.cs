/*
 * Sixteen members with implicit values counting up from 0, so qkNone is 0 and is what
 * default(QuanKindEnum) gives.
 */
namespace WebSensorParser.Verifiers
{
    public enum QuanKindEnum
    {
        qkNone,
        qkUnknown,
        qkBinIn,        
        qkCO2Level,
        qkRelOut,
        qkFarCtrl,
        qkTemper,
        qkRelHum,
        qkAtmPre,
        qkCO2,        
        qkDewPoi,
        qkAbsHum,
        qkSpcHum,
        qkMixPro,
        qkSpcEnt,
        qkHumidex
    }
}
