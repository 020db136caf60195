/*
 * Supplies the fixed choice lists a configuration editor offers for one logger model: each maps a
 * stored code (an index, an enum value, or a number of seconds or minutes) to a localized or
 * literal label. Most lists are computed properties that build a fresh dictionary on each read.
 * The GPRS interval lists and the two JSON version lists are built once by the constructor, after
 * the base constructor, and the version lists depend on firmware and modem flags read from Data at
 * that moment. RecordInterval is the only settable list, and replacing it raises a change
 * notification.
 */
using Melvitia.Configuration.Types.ULogger;
using Melvitia.Configuration.Types.Resources;
using System.Collections.Generic;

namespace Melvitia.Configuration.Types.Ranges.ULogger
{
    /// <summary>
    /// Adds logger-specific lists to the base ranges model and overrides its alarm delay list.
    /// </summary>
    public class ULoggerRangesModel : RangesModel
    {
        /// <summary>
        /// Backing store for RecordInterval; in this class only the setter assigns it, so it stays
        /// null until a caller sets it.
        /// </summary>
        private Dictionary<int, string> recordInterval;
        /// <summary>
        /// Backing stores for the read-only GPRS and JSON version properties; all six are assigned
        /// only inside the Initialize methods that the constructor calls, and are not rebuilt
        /// afterwards.
        /// </summary>
        private Dictionary<byte, string> gprsCommonIntervalList;
        private Dictionary<byte, string> gprsCommonIntervalListSpec;
        private Dictionary<byte, string> gprsBufferIntervalList;
        private Dictionary<byte, string> gprsBufferIntervalListSpec;
        private Dictionary<byte, string> jsonVersionList;
        private Dictionary<byte, string> jsonIccidVersionList;
        /// <summary>
        /// 0xFF is 255, the highest byte value, so this "latest" key can never collide with the
        /// numbered versions 0 to 7 that the version lists use.
        /// </summary>
        public const byte JSON_VERSION_NEWEST = 0xFF;


        /// <summary>
        /// Keys are positional indexes 0 to 7, not hour counts: index 4 means 6 hours and index 7
        /// means 24 hours.
        /// </summary>
        public Dictionary<int, string> SignalOUTRefreshInterval
        {
            get
            {
                // A new dictionary is built on every read, so changes a caller makes to the
                // returned instance are lost, and two reads return different objects.
                return new Dictionary<int, string>()
                {
                    { 0, StrLocal.Hour1Str},
                    { 1, StrLocal.Hours2Str},
                    { 2, StrLocal.Hours3Str},
                    { 3, StrLocal.Hours4Str},
                    { 4, StrLocal.Hours6Str},
                    { 5, StrLocal.Hours8Str},
                    { 6, StrLocal.Hours12Str},
                    { 7, StrLocal.Hours24Str}
                };
            }
        }

        /// <summary>
        /// Keyed by the speed enum with literal, non-localized baud labels; 115200 is entered first
        /// and the others follow in ascending order.
        /// </summary>
        public Dictionary<RS232ModemCommSpeedEnum, string> RS232ModemCommSpeed
        {
            get
            {
                return new Dictionary<RS232ModemCommSpeedEnum, string>()
                {
                    { RS232ModemCommSpeedEnum.bd115200 , "115200 Bd"},
                    { RS232ModemCommSpeedEnum.bd300 , "300 Bd"},
                    { RS232ModemCommSpeedEnum.bd600 , "600 Bd"},
                    { RS232ModemCommSpeedEnum.bd1200 , "1200 Bd"},
                    { RS232ModemCommSpeedEnum.bd2400 , "2400 Bd"},
                    { RS232ModemCommSpeedEnum.bd4800 , "4800 Bd"},
                    { RS232ModemCommSpeedEnum.bd9600 , "9600 Bd"},
                    { RS232ModemCommSpeedEnum.bd14400 , "14400 Bd"},
                    { RS232ModemCommSpeedEnum.bd19200 , "19200 Bd"},
                    { RS232ModemCommSpeedEnum.bd28800 , "28800 Bd"},
                    { RS232ModemCommSpeedEnum.bd38400 , "38400 Bd"},
                    { RS232ModemCommSpeedEnum.bd57600 , "57600 Bd"},
                };
            }
        }

        /// <summary>
        /// Byte-coded variant of the two-state display symbol choices; BinarDeviceScreenSymbols
        /// offers the same eight pairs keyed by enum instead, with different capitalization.
        /// </summary>
        public Dictionary<byte, string> DeviceDisplayBinarSymbols
        {
            get
            {
                return new Dictionary<byte, string>()
                {
                    { 0, "On/Off"},
                    { 1, "Off/On"},
                    { 2, "Open/CLS"},
                    { 3, "CLS/Open"},
                    { 4, "0/1"},
                    { 5, "1/0"},
                    { 6, "L/H"},
                    { 7, "H/L"},
                };
            }
        }

        /// <summary>
        /// Two-way choice whose labels come from the localized resource strings.
        /// </summary>
        public Dictionary<ExternalSignalPolarityEnum, string> ExternalSignalPolarity
        {
            get
            {
                return new Dictionary<ExternalSignalPolarityEnum, string>()
                {
                    { ExternalSignalPolarityEnum.logical0 , StrLocal.Logical0Str },
                    { ExternalSignalPolarityEnum.logical1, StrLocal.Logical1Str}
                };
            }
        }

        public Dictionary<BatteryTypeEnum, string> BatteryType
        {
            get
            {
                return new Dictionary<BatteryTypeEnum, string>()
                {
                    { BatteryTypeEnum.lithium , StrLocal.BattTypeLithium },
                    { BatteryTypeEnum.liIon, StrLocal.BattTypeLiIon }
                };
            }
        }

        /// <summary>
        /// Three refresh choices keyed by enum, from 1 second to 1 minute.
        /// </summary>
        public Dictionary<MeasurementRefreshIntervalEnum, string> InternalMeasRefreshInterval
        {
            get
            {

                return new Dictionary<MeasurementRefreshIntervalEnum, string>()
                {
                    { MeasurementRefreshIntervalEnum.sec1 , StrLocal.Second1Str },
                    { MeasurementRefreshIntervalEnum.sec10, StrLocal.Seconds10Str},
                    { MeasurementRefreshIntervalEnum.min1, StrLocal.Minute1Str}
                };
            }
        }

        /// <summary>
        /// Offers only 2 or 10 minutes, kept apart from InternalMeasRefreshInterval because it uses
        /// its own enum type.
        /// </summary>
        public Dictionary<CO2MeasurementIntervalEnum, string> InternalCO2MeasRefreshInterval
        {
            get
            {

                return new Dictionary<CO2MeasurementIntervalEnum, string>()
                {
                    { CO2MeasurementIntervalEnum.min2 , StrLocal.Minutes2Str },
                    { CO2MeasurementIntervalEnum.min10, StrLocal.Minutes10Str},
                };
            }
        }

        /// <summary>
        /// Keys are the interval in seconds, matching each label: 60 is 1 minute, 5400 is 1 h 30
        /// min (90 × 60), and 14400 is 4 hours.
        /// </summary>
        public Dictionary<int, string> MuteReactivateInterval
        {
            get
            {
                return new Dictionary<int, string>()
                {
                    { 60 , StrLocal.Minute1Str},
                    { 120 , StrLocal.Minutes2Str},
                    { 300 , StrLocal.Minutes5Str},
                    { 600 , StrLocal.Minutes10Str},
                    { 900 , StrLocal.Minutes15Str},
                    { 1800 , StrLocal.Minutes30Str},
                    { 3600 , StrLocal.Hour1Str},
                    { 5400 , StrLocal.Hour1Minutes30Str},
                    { 7200 , StrLocal.Hours2Str},
                    { 10800 , StrLocal.Hours3Str},
                    { 14400 , StrLocal.Hours4Str}
                };
            }
        }

        /// <summary>
        /// Two record modes: continuous recording, or recording only on alarm.
        /// </summary>
        public Dictionary<RecordTypeULoggerEnum, string> RecordType
        {
            get
            {
                return new Dictionary<RecordTypeULoggerEnum, string>()
                {
                    { RecordTypeULoggerEnum.continuous , StrLocal.RecordType1},
                    { RecordTypeULoggerEnum.onAlarmOnly , StrLocal.RecordType2}
                };
            }
        }

        /// <summary>
        /// Keys are indexes 0 to 8 running from 30 minutes up to 1 day, not durations.
        /// </summary>
        public Dictionary<byte, string> ModemAlarmSMSRepeatingIntervalValues
        {
            get
            {
                return new Dictionary<byte, string>()
                {
                    { 0, StrLocal.Minutes30Str},
                    { 1, StrLocal.Hour1Str},
                    { 2, StrLocal.Hours2Str},
                    { 3, StrLocal.Hours3Str},
                    { 4, StrLocal.Hours4Str},
                    { 5, StrLocal.Hours6Str},
                    { 6, StrLocal.Hours8Str},
                    { 7, StrLocal.Hours12Str},
                    { 8, StrLocal.Day1Str}
                };
            }
        }

        /// <summary>
        /// Codes 17 to 20 carry the sub-hour choices and are entered before 1 to 15, whose codes 8
        /// to 15 mean daily or once on a given weekday; the key, not its position, is the stored
        /// value. The codes and labels match GprsCommonIntervalList.
        /// </summary>
        public Dictionary<byte, string> ModemKeepAliveSMSIntervalValues
        {
            get
            {
                return new Dictionary<byte, string>()
                {
                    { 17, StrLocal.Minutes5Str},
                    { 18, StrLocal.Minutes10Str},
                    { 19, StrLocal.Minutes15Str},
                    { 20, StrLocal.Minutes30Str},
                    { 1, StrLocal.Hour1Str},
                    { 2, StrLocal.Hours2Str},
                    { 3, StrLocal.Hours3Str},
                    { 4, StrLocal.Hours4Str},
                    { 5, StrLocal.Hours6Str},
                    { 6, StrLocal.Hours8Str},
                    { 7, StrLocal.Hours12Str},
                    { 8, StrLocal.EveryDayStr},
                    { 9, StrLocal.OnceOnMonday},
                    { 10, StrLocal.OnceOnTuesday},
                    { 11, StrLocal.OnceOnWednesday},
                    { 12, StrLocal.OnceOnThursday},
                    { 13, StrLocal.OnceOnFriday},
                    { 14, StrLocal.OnceOnSaturday},
                    { 15, StrLocal.OnceOnSunday}
                };
            }
        }

        /// <summary>
        /// Keys are delays in seconds from 0 to 2400 (40 minutes); 65535, the largest 16-bit
        /// unsigned value, is labelled as "other" rather than as a duration.
        /// </summary>
        public override Dictionary<int, string> AlarmDelayValues
        {
            get
            {
                return new Dictionary<int, string>()
                {
                    { 0, StrLocal.Second0Str},
                    { 10, StrLocal.Seconds10Str},
                    { 30, StrLocal.Seconds30Str},
                    { 60, StrLocal.Minute1Str},
                    { 180, StrLocal.Minutes3Str},
                    { 300, StrLocal.Minutes5Str},
                    { 600, StrLocal.Minutes10Str},
                    { 1200, StrLocal.Minutes20Str},
                    { 1800, StrLocal.Minutes30Str},
                    { 2400, StrLocal.Minutes40Str},
                    { 65535, StrLocal.OtherStr}
                };
            }
        }

        /// <summary>
        /// Enum-keyed counterpart of DeviceDisplayBinarSymbols with the same eight symbol pairs.
        /// </summary>
        public Dictionary<BinarSymbolEnum, string> BinarDeviceScreenSymbols
        {
            get
            {
                return new Dictionary<BinarSymbolEnum, string>()
                {
                    { BinarSymbolEnum.onOff , "On/OFF"},
                    { BinarSymbolEnum.offOn, "OFF/On"},
                    { BinarSymbolEnum.openClos, "Open/CLOS"},
                    { BinarSymbolEnum.closOpen, "CLOS/Open"},
                    { BinarSymbolEnum.zeroOne, "0/1"},
                    { BinarSymbolEnum.oneZero, "1/0"},
                    { BinarSymbolEnum.lowHigh, "L/H"},
                    { BinarSymbolEnum.highLow, "H/L"}
                };
            }
        }

        /// <summary>
        /// Subset of RecordIntervalValues that drops indexes 0 to 2 (1, 2 and 5 seconds) and starts
        /// at 10 seconds; each remaining index keeps the same label, so a stored index means the
        /// same in both lists.
        /// </summary>
        public Dictionary<int, string> RecordIntervalRestricted
        {
            get
            {
                return new Dictionary<int, string>()
                {
                    { 3, StrLocal.Seconds10Str},
                    { 4, StrLocal.Seconds15Str},
                    { 5, StrLocal.Seconds30Str},
                    { 6, StrLocal.Minute1Str},
                    { 7, StrLocal.Minutes2Str },
                    { 8, StrLocal.Minutes5Str },
                    { 9, StrLocal.Minutes10Str},
                    { 10, StrLocal.Minutes15Str},
                    { 11, StrLocal.Minutes30Str},
                    { 12, StrLocal.Hour1Str},
                    { 13, StrLocal.Hours2Str},
                    { 14, StrLocal.Hours3Str},
                    { 15, StrLocal.Hours4Str},
                    { 16, StrLocal.Hours6Str},
                    { 17, StrLocal.Hours8Str},
                    { 18, StrLocal.Hours12Str},
                    { 19, StrLocal.Hours24Str}
                };
            }
        }

        /// <summary>
        /// Tighter subset that starts at index 6 (1 minute); indexes 6 to 19 match
        /// RecordIntervalValues and RecordIntervalRestricted one for one.
        /// </summary>
        public Dictionary<int, string> RecordIntervalRestrictedMax
        {
            get
            {
                return new Dictionary<int, string>()
                {
                    { 6, StrLocal.Minute1Str},
                    { 7, StrLocal.Minutes2Str },
                    { 8, StrLocal.Minutes5Str },
                    { 9, StrLocal.Minutes10Str},
                    { 10, StrLocal.Minutes15Str},
                    { 11, StrLocal.Minutes30Str},
                    { 12, StrLocal.Hour1Str},
                    { 13, StrLocal.Hours2Str},
                    { 14, StrLocal.Hours3Str},
                    { 15, StrLocal.Hours4Str},
                    { 16, StrLocal.Hours6Str},
                    { 17, StrLocal.Hours8Str},
                    { 18, StrLocal.Hours12Str},
                    { 19, StrLocal.Hours24Str}
                };
            }
        }

        /// <summary>
        /// Full record interval scale with indexes 0 to 19 from 1 second to 24 hours. The keys are
        /// positions on the scale, not seconds: 12 means 1 hour.
        /// </summary>
        public Dictionary<int, string> RecordIntervalValues
        {
            get
            {
                return new Dictionary<int, string>()
                {
                    { 0, StrLocal.Second1Str},
                    { 1, StrLocal.Seconds2Str},
                    { 2, StrLocal.Seconds5Str},
                    { 3, StrLocal.Seconds10Str},
                    { 4, StrLocal.Seconds15Str},
                    { 5, StrLocal.Seconds30Str},
                    { 6, StrLocal.Minute1Str},
                    { 7, StrLocal.Minutes2Str },
                    { 8, StrLocal.Minutes5Str },
                    { 9, StrLocal.Minutes10Str},
                    { 10, StrLocal.Minutes15Str},
                    { 11, StrLocal.Minutes30Str},
                    { 12, StrLocal.Hour1Str},
                    { 13, StrLocal.Hours2Str},
                    { 14, StrLocal.Hours3Str},
                    { 15, StrLocal.Hours4Str},
                    { 16, StrLocal.Hours6Str},
                    { 17, StrLocal.Hours8Str},
                    { 18, StrLocal.Hours12Str},
                    { 19, StrLocal.Hours24Str}
                };
            }
        }

        /// <summary>
        /// Unlike the computed lists, this one is stored, so a caller can swap in one of the record
        /// interval lists above; each assignment calls OnPropertyChanged with the property name,
        /// even when the same instance is assigned again.
        /// </summary>
        public Dictionary<int, string> RecordInterval
        {
            get { return recordInterval; }
            set { recordInterval = value; OnPropertyChanged("RecordInterval"); }
        }

        /// <summary>
        /// Keys equal the interval in minutes (2 to 240); the largest, 240, still fits the byte
        /// key, whose maximum is 255.
        /// </summary>
        public Dictionary<byte, string> MeasIntCMonValues
        {
            get
            {

                return new Dictionary<byte, string>
                {
                    { 2 , StrLocal.Minutes2Str },
                    { 3 , StrLocal.Minutes3Str},
                    { 5 , StrLocal.Minutes5Str},
                    { 10 , StrLocal.Minutes10Str},
                    { 15 , StrLocal.Minutes15Str},
                    { 30 , StrLocal.Minutes30Str},
                    { 60 , StrLocal.Hour1Str},
                    { 120 , StrLocal.Hours2Str},
                    { 180 , StrLocal.Hours3Str},
                    { 240 , StrLocal.Hours4Str}
                };
            }
        }

        /// <summary>
        /// Returns the shared instance built at construction, not a copy, so any change a caller
        /// makes is seen by every later reader.
        /// </summary>
        public Dictionary<byte, string> GprsCommonIntervalList
        {
            get { return gprsCommonIntervalList; }
        }

        /// <summary>
        /// Same as GprsCommonIntervalList with one extra choice: code 16 for 2 minutes.
        /// </summary>
        public Dictionary<byte, string> GprsCommonIntervalListSpec
        {
            get { return gprsCommonIntervalListSpec; }
        }

        /// <summary>
        /// Buffer choices built once at construction; see InitializeGprsBufferIntervalList for how
        /// each label is composed.
        /// </summary>
        public Dictionary<byte, string> GprsBufferIntervalList
        {
            get { return gprsBufferIntervalList; }
        }

        /// <summary>
        /// Buffer choices that add code 1, a 10-minute buffer sampled every 2 minutes, to the
        /// standard list.
        /// </summary>
        public Dictionary<byte, string> GprsBufferIntervalListSpec
        {
            get { return gprsBufferIntervalListSpec; }
        }

        /// <summary>
        /// Contents depend on the firmware flags that were current when the constructor ran.
        /// </summary>
        public Dictionary<byte, string> JsonVersionList
        {
            get => jsonVersionList;
        }

        /// <summary>
        /// Holds only the disabled entry unless Data was a ConfigurationULogger on firmware 2.0.0
        /// or later at construction.
        /// </summary>
        public Dictionary<byte, string> JsonIccidVersionList
        {
            get => jsonIccidVersionList;
        }

        /// <summary>
        /// Builds the standard and extended GPRS interval lists; apart from the extra 2-minute code
        /// 16 in the extended list, both use the same code-to-label pairs.
        /// </summary>
        private void InitializeGprsCommonIntervalList()
        {
            gprsCommonIntervalList = new Dictionary<byte, string>
            {
                {17, StrLocal.Minutes5Str},
                {18, StrLocal.Minutes10Str},
                {19, StrLocal.Minutes15Str},
                {20, StrLocal.Minutes30Str},
                {1, StrLocal.Hour1Str},
                {2, StrLocal.Hours2Str},
                {3, StrLocal.Hours3Str},
                {4, StrLocal.Hours4Str},
                {5, StrLocal.Hours6Str },
                {6, StrLocal.Hours8Str},
                {7, StrLocal.Hours12Str},
                {8, StrLocal.EveryDayStr},
                {9, StrLocal.OnceOnMonday},
                {10, StrLocal.OnceOnTuesday},
                {11, StrLocal.OnceOnWednesday},
                {12, StrLocal.OnceOnThursday},
                {13, StrLocal.OnceOnFriday},
                {14, StrLocal.OnceOnSaturday},
                {15, StrLocal.OnceOnSunday}
            };

            // The extended list repeats every entry above and adds code 16 for 2 minutes.
            gprsCommonIntervalListSpec = new Dictionary<byte, string>
            {
                {16, StrLocal.Minutes2Str },
                {17, StrLocal.Minutes5Str},
                {18, StrLocal.Minutes10Str},
                {19, StrLocal.Minutes15Str},
                {20, StrLocal.Minutes30Str},
                {1, StrLocal.Hour1Str},
                {2, StrLocal.Hours2Str},
                {3, StrLocal.Hours3Str},
                {4, StrLocal.Hours4Str},
                {5, StrLocal.Hours6Str },
                {6, StrLocal.Hours8Str},
                {7, StrLocal.Hours12Str},
                {8, StrLocal.EveryDayStr},
                {9, StrLocal.OnceOnMonday},
                {10, StrLocal.OnceOnTuesday},
                {11, StrLocal.OnceOnWednesday},
                {12, StrLocal.OnceOnThursday},
                {13, StrLocal.OnceOnFriday},
                {14, StrLocal.OnceOnSaturday},
                {15, StrLocal.OnceOnSunday}
            };
        }

        /// <summary>
        /// Each label states the total buffer span, then the samples per span and the sampling
        /// step, and the product of the last two equals the span: code 5 gives 12 × 5 min = 1 hour,
        /// code 12 gives 48 × 30 min = 24 hours, and code 15 gives 42 × 4 h = 168 hours = 7 days.
        /// Codes 17 and 16 are both one day, reached with different steps (6 × 4 h and 4 × 6 h).
        /// </summary>
        private void InitializeGprsBufferIntervalList()
        {
            gprsBufferIntervalList = new Dictionary<byte, string>
            {
                {2, $"{StrLocal.Minutes10Str}  (2 {StrLocal.Samples}/{StrLocal.Minutes5Str})" },
                {3, $"{StrLocal.Minutes15Str}  (3 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {4, $"{StrLocal.Minutes30Str}  (6 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {5, $"{StrLocal.Hour1Str}  (12 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {6, $"{StrLocal.Hours2Str}  (24 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {7, $"{StrLocal.Hours3Str}  (36 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {8, $"{StrLocal.Hours4Str}  (48 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {9, $"{StrLocal.Hours6Str}  (36 {StrLocal.Samples}/{StrLocal.Minutes10Str})"},
                {10, $"{StrLocal.Hours8Str}  (48 {StrLocal.Samples}/{StrLocal.Minutes10Str})"},
                {11, $"{StrLocal.Hours12Str}  (48 {StrLocal.Samples}/{StrLocal.Minutes15Str})"},
                {12, $"{StrLocal.Day1Str}  (48 {StrLocal.Samples}/{StrLocal.Minutes30Str})"},
                {17, $"{StrLocal.Day1Str}  (6 {StrLocal.Samples}/{StrLocal.Hours4Str})"},
                {16, $"{StrLocal.Day1Str}  (4 {StrLocal.Samples}/{StrLocal.Hours6Str})"},
                {13, $"{StrLocal.Days2Str}  (48 {StrLocal.Samples}/{StrLocal.Hour1Str})"},
                {14, $"{StrLocal.Days3Str}  (36 {StrLocal.Samples}/{StrLocal.Hours2Str})"},
                {15, $"{StrLocal.Days7Str}  (42 {StrLocal.Samples}/{StrLocal.Hours4Str})"}
            };

            // Identical to the standard buffer list except for the added code 1, 5 × 2 min = 10
            // minutes, which covers the same span as code 2 but samples more finely.
            gprsBufferIntervalListSpec = new Dictionary<byte, string>
            {
                {1, $"{StrLocal.Minutes10Str}  (5 {StrLocal.Samples}/{StrLocal.Minutes2Str})" },
                {2, $"{StrLocal.Minutes10Str}  (2 {StrLocal.Samples}/{StrLocal.Minutes5Str})" },
                {3, $"{StrLocal.Minutes15Str}  (3 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {4, $"{StrLocal.Minutes30Str}  (6 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {5, $"{StrLocal.Hour1Str}  (12 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {6, $"{StrLocal.Hours2Str}  (24 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {7, $"{StrLocal.Hours3Str}  (36 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {8, $"{StrLocal.Hours4Str}  (48 {StrLocal.Samples}/{StrLocal.Minutes5Str})"},
                {9, $"{StrLocal.Hours6Str}  (36 {StrLocal.Samples}/{StrLocal.Minutes10Str})"},
                {10, $"{StrLocal.Hours8Str}  (48 {StrLocal.Samples}/{StrLocal.Minutes10Str})"},
                {11, $"{StrLocal.Hours12Str}  (48 {StrLocal.Samples}/{StrLocal.Minutes15Str})"},
                {12, $"{StrLocal.Day1Str}  (48 {StrLocal.Samples}/{StrLocal.Minutes30Str})"},
                {17, $"{StrLocal.Day1Str}  (6 {StrLocal.Samples}/{StrLocal.Hours4Str})"},
                {16, $"{StrLocal.Day1Str}  (4 {StrLocal.Samples}/{StrLocal.Hours6Str})"},
                {13, $"{StrLocal.Days2Str}  (48 {StrLocal.Samples}/{StrLocal.Hour1Str})"},
                {14, $"{StrLocal.Days3Str}  (36 {StrLocal.Samples}/{StrLocal.Hours2Str})"},
                {15, $"{StrLocal.Days7Str}  (42 {StrLocal.Samples}/{StrLocal.Hours4Str})"}
            };
        }

        /// <summary>
        /// Versions 0 to 3 are always offered; 4 to 7 depend on the logger, and the "latest" key is
        /// appended last in every case.
        /// </summary>
        private void InitializeJsonVersionList()
        {
            jsonVersionList = new Dictionary<byte, string>
            {
                {0, StrLocal.InitialVersionStr + " (FW 0.0.90)"},
                {1, StrLocal.VersionStr + " 1 (" + StrLocal.SinceStr + " FW 0.0.92)"},
                {2, StrLocal.VersionStr + " 2 (" + StrLocal.SinceStr + " FW 0.0.94)"},
                {3, StrLocal.VersionStr + " 3 (" + StrLocal.SinceStr + " FW 0.0.101)"},
            };

            // When Data is not a ConfigurationULogger, or is null, the pattern fails and the list
            // holds only versions 0 to 3 plus "latest".
            if(Data is ConfigurationULogger ulogger)
            {
                // Each firmware check below stands alone, so a later version can be offered
                // without an earlier one: with IsFwLess116 false and IsFwLess118 true the list
                // holds 0 to 4 plus "latest".
                if (!ulogger.IsFwLess116)
                {
                    jsonVersionList.Add(4, StrLocal.VersionStr + " 4 (" + StrLocal.SinceStr + " FW 0.0.116)");
                }

                if (!ulogger.IsFwLess118)
                {
                    jsonVersionList.Add(5, StrLocal.VersionStr + " 5 (" + StrLocal.SinceStr + " FW 0.0.118)");
                }

                if (!ulogger.IsFwLess129)
                {
                    jsonVersionList.Add(6, StrLocal.VersionStr + " 6 (" + StrLocal.SinceStr + " FW 0.0.129)");
                }

                // Version 7 needs two conditions: the firmware must support remote configuration,
                // and ModemVer must not be in MODEM_VER_M66_2G. It ignores the three firmware
                // checks above.
                if(ulogger.FwSupportsRemoteConf && !ConfigurationULogger.MODEM_VER_M66_2G.Contains(ulogger.ModemVer))
                {
                    jsonVersionList.Add(7, StrLocal.VersionStr + " 7 (" + StrLocal.SinceStr + " FW 2.0.0)");
                }
            }

            // Add throws on a key that is already present; 0xFF is never used by the numbered
            // entries, so this call cannot collide.
            jsonVersionList.Add(JSON_VERSION_NEWEST, StrLocal.LatestStr);
        }

        /// <summary>
        /// Builds the ICCID JSON version choices: disabled only, or disabled plus version 1 and
        /// "latest" for firmware 2.0.0 or later.
        /// </summary>
        private void InitializeJsonIccidVersionList()
        {
            jsonIccidVersionList = new Dictionary<byte, string>
            {
                { 0, StrLocal.DisabledStr}
            };

            // Both entries are added together, so "latest" appears only when version 1 is also
            // offered.
            if(Data is ConfigurationULogger ulogger && !ulogger.IsFwLess2_0_0)
            {
                jsonIccidVersionList.Add(1, StrLocal.VersionStr + " 1 (" + StrLocal.SinceStr + " FW 2.0.0)");
                jsonIccidVersionList.Add(JSON_VERSION_NEWEST, StrLocal.LatestStr);
            }
        }

        /// <summary>
        /// The four builders do not depend on one another; the order only matters if one is later
        /// made to read another's output.
        /// </summary>
        private void InitializeMembers()
        {
            InitializeGprsCommonIntervalList();
            InitializeGprsBufferIntervalList();
            InitializeJsonVersionList();
            InitializeJsonIccidVersionList();
        }

        /// <summary>
        /// The base constructor runs first, so the version lists are built from Data as the base
        /// leaves it. Later changes to the logger's firmware or modem fields do not update the
        /// lists.
        /// </summary>
        public ULoggerRangesModel(Configuration data) : base(data)
        {
            InitializeMembers();
        }
    }
}
