/*
 * Option sets of the ULogger configuration. No member is given an explicit value, so each takes
 * its position counted from zero, and inserting or reordering members changes the numbers they
 * convert to.
 */
namespace Melvitia.Configuration.Types.ULogger
{
    public enum ScreenLineMode
    {
        InstantaneousValue
    }

    public enum SMSAliasModeEnum
    {
        AliasOnly
    }

    public enum RS232ModemCommSpeedEnum
    {
        bd300,
        bd600,
        bd1200,
        bd2400,
        bd4800,
        bd9600,
        bd14400,
        bd19200,
        bd28800,
        bd38400,
        bd57600,
        bd115200
    }

    public enum ExternalSignalPolarityEnum
    {
        logical0,
        logical1
    }

    public enum BatteryTypeEnum
    {
        lithium,
        liIon
    }

    public enum MeasurementRefreshIntervalEnum
    {
        sec1,
        sec10,
        min1
    }

    public enum CO2MeasurementIntervalEnum
    {
        min2,
        min10
    }

    public enum RecordTypeULoggerEnum
    {
        continuous,
        onAlarmOnly
    }

    /// <summary>
    /// In the order of the byte codes 0 to 7 of the device display symbols.
    /// </summary>
    public enum BinarSymbolEnum
    {
        /// <summary>
        /// By the summary above, a byte code is the member's position: code 2 converts to openClos
        /// and code 7 to highLow.
        /// </summary>
        onOff,
        offOn,
        openClos,
        closOpen,
        zeroOne,
        oneZero,
        lowHigh,
        highLow
    }
}
