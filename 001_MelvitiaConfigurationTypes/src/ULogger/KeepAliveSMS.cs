using Melvitia.Configuration.Types.Resources;

namespace Melvitia.Configuration.Types.ULogger
{
    /// <summary>
    /// Keep-alive SMS settings: who receives the message, the time of day it goes out, and separate
    /// options for battery and external power.
    /// </summary>
    public class KeepAliveSMS : OnConfigurationModelBase
    {
        #region Properties

        public MsgSending Recipients { get; set; }
        public MsgSending Machines { get; set; }

        /// <summary>
        /// Time of day variable. Day time stored in TimeSpan.
        /// </summary>
        public System.TimeSpan DayTime
        {
            get { return this.timeSpanMembers["DayTime"]; }
            set
            {
                this.Setter("DayTime", value);
            }
        }

        public KeepAliveSMSModeItem SettingsWithBattery { get; set; }
        public KeepAliveSMSModeItem SettingsWithExternalPower { get; set; }

        #endregion
        #region Private Methods

        private void InitializeMembers()
        {
            Recipients = new MsgSending(parentConfiguration);
            Machines = new MsgSending(parentConfiguration);
            // Registers the key the DayTime getter reads, so it has to be added before any read,
            // and only once, because a dictionary Add with a duplicate key throws.
            timeSpanMembers.Add("DayTime", System.TimeSpan.FromSeconds(0));
            SettingsWithBattery = new KeepAliveSMSModeItem(parentConfiguration);
            SettingsWithExternalPower = new KeepAliveSMSModeItem(parentConfiguration);
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the KeepAliveSMS class.
        /// </summary>
        /// <param name="aParentConf">A parent configuration.</param>
        public KeepAliveSMS(Configuration aParentConf) : base(aParentConf)
        {
            this.InitializeMembers();
        }

    }

    /// <summary>
    /// JSON upload options for one type of power source. Json holds two of these, one for mains
    /// power and one for battery.
    /// </summary>
    public class JSonSettingsModeGroup : OnConfigurationModelBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating which sending is to be enabled for a given type of power source.
        /// </summary>
        public bool SendingEnabled
        {
            get
            {
                return boolMembers["SendingEnabled"];
            }
            set
            {
                this.Setter(nameof(SendingEnabled), value);

            }
        }

        /// <summary>
        /// Gets or sets the interval length for json device sending.
        /// </summary>
        public byte Interval
        {
            get
            {
                return byteMembers["Interval"];
            }
            set
            {
                this.Setter("Interval", value);
            }
        }

        /// <summary>
        /// Gets or sets the number of JSON buffered packets.
        /// </summary>
        public byte BufferSize
        {
            get
            {
                return byteMembers["BufferSize"];
            }
            set
            {
                Setter("BufferSize", value);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating wether the json buffer is enabled for JSON over GPRS.
        /// </summary>
        public bool IsBufferUsed
        {
            get
            {
                return boolMembers["IsBufferUsed"];
            }
            set
            {
                Setter("IsBufferUsed", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the json sending limit is enabled for a given type of power source per day.
        /// </summary>
        public bool DayLimitEnabled
        {
            get
            {
                return boolMembers["DayLimitEnabled"];
            }
            set
            {
                this.Setter("DayLimitEnabled", value);
            }
        }

        /// <summary>
        /// Gets or sets the JSON sending limit for a given type of power source per day.
        /// </summary>
        public uint DayLimit
        {
            get
            {
                return this.uintMembers["DayLimit"];
            }
            set
            {
                this.Setter("DayLimit", value);
            }
        }

        /// <summary>
        /// Gets or sets the SendingOnAlarm.
        /// </summary>
        public bool SendingOnAlarm
        {
            get
            {
                return this.boolMembers["SendingOnAlarm"];
            }
            set
            {
                this.Setter("SendingOnAlarm", value);
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Interval and BufferSize start at 1 rather than 0. DayLimit starts at 0 but only matters
        /// once DayLimitEnabled is set.
        /// </summary>
        private void InitializeMembers()
        {
            boolMembers.Add("SendingEnabled", false);
            boolMembers.Add("DayLimitEnabled", false);
            uintMembers.Add("DayLimit", 0);
            boolMembers.Add("SendingOnAlarm", false);
            byteMembers.Add("Interval", 1);
            boolMembers.Add("IsBufferUsed", false);
            byteMembers.Add("BufferSize", 1);
        }
        #endregion

        // CONSTRUCTORS
        /// <summary>
        /// Initializes a new instance of the JSonSettingsModeGroup class.
        /// </summary>
        /// <param name="aParentConf">A parent configuration.</param>
        public JSonSettingsModeGroup(Configuration aParentConf) : base(aParentConf)
        {
            InitializeMembers();
        }
    }

    /// <summary>
    /// Settings for periodic JSON uploads over mobile data: the target URL, key, versions, and the
    /// per-power-source groups. Only the URL is checked in validation.
    /// </summary>
    public class Json : OnConfigurationModelBase, System.ComponentModel.IDataErrorInfo, IConfigurationValidation
    {
        /// <summary>
        /// 255 works as the "no version chosen" marker. The SendingToMelvitiaCloud setter returns
        /// JSONVersion to this value.
        /// </summary>
        public static byte DEFAULT_VALUE_JSON_VERSION = 255;
        /// <summary>
        /// Highest JSONVersion that stays valid when cloud sending is off. For example, with cloud
        /// off, a version of 7 gets reset to 255, while a version of 6 is kept.
        /// </summary>
        public static byte MAX_NONCOMETCLDSENDING_JSON_VERSION = 6;
        public static byte DEFAULT_VALUE_JSON_ICCID_VER = 0;
        public static byte JSON_ICCID_LATEST_VER = 255;

        private const string CONST_JSON_URL_DEFAUTL = @"http://example.com";
        /// <summary>
        /// The URL may be at most this many characters. ValidateURL checks string length here, not
        /// encoded bytes.
        /// </summary>
        private const byte LEN_MODEM_JSON_URL = 84;

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating wether a JSON data sending is to be enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return boolMembers["Enabled"];
            }
            set
            {
                Setter("Enabled", value);
            }
        }

        /// <summary>
        /// Gets or sets the URL to send JSON data to.
        /// </summary>
        /// <remarks>Maximum length of URL is 84 bytes.</remarks>
        public string URL
        {
            get
            {
                return stringMembers["URL"];
            }
            set
            {
                Setter("URL", value);
            }
        }

        /// <summary>
        /// Gets or sets JSON Security Key.
        /// </summary>
        /// <remarks>Maximum length of Key is 8 bytes.</remarks>
        public string Key
        {
            get
            {
                return stringMembers["Key"];
            }
            set
            {
                Setter("Key", value);
            }
        }

        /// <summary>
        /// Time of day variable. Day time stored in TimeSpan.
        /// </summary>
        public System.TimeSpan DayTime
        {
            get { return this.timeSpanMembers["DayTime"]; }
            set
            {
                this.Setter("DayTime", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the unsent JSON messages are to be removed.
        /// </summary>
        /// <value><c>true</c> to remove; otherwise, <c>false</c>.</value>
        public bool RemoveNotSentMessage
        {
            get
            {
                return boolMembers["RemoveNotSentMessage"];
            }
            set
            {
                Setter("RemoveNotSentMessage", value);
            }
        }

        /// <summary>
        /// Gets or sets a value to indicate whether remote configuration is enabled.
        /// </summary>
        /// <value>enabled</value>
        public bool RemoteConfEnabled
        {
            get { return this.boolMembers["RemoteConfEnabled"]; }
            set { this.Setter("RemoteConfEnabled", value); }
        }

        public byte JSONVersion
        {
            get { return this.byteMembers[nameof(this.JSONVersion)]; }
            set { this.Setter(nameof(this.JSONVersion), value); }
        }

        public byte JSONICCIDVer
        {
            get { return this.byteMembers[nameof(this.JSONICCIDVer)]; }
            set { this.Setter(nameof(this.JSONICCIDVer), value); }
        }


        public JSonSettingsModeGroup SettingsOfPowerMode { get; set; }

        public JSonSettingsModeGroup SettingsOfBatteryMode { get; set; }



        /// <summary>
        /// Determines whether Json sends to MelvitiaCloud.
        /// </summary>
        public bool SendingToMelvitiaCloud
        {
            get
            {
                return this.boolMembers[nameof(this.SendingToMelvitiaCloud)];
            }

            // Turning cloud sending off first resets any version above 6 back to 255, then stores
            // the flag. Versions 0–6 and 255 are left as they are, and turning the flag on never
            // changes the version.
            set
            {
                if (!value && JSONVersion > MAX_NONCOMETCLDSENDING_JSON_VERSION && JSONVersion != DEFAULT_VALUE_JSON_VERSION)
                {
                    JSONVersion = DEFAULT_VALUE_JSON_VERSION; // if not data sent to MelvitiaCloud, switch it off...
                }
                this.Setter(nameof(this.SendingToMelvitiaCloud), value);

            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether geolocation is to be obtained.
        /// </summary>
        public bool GettingGeoLocation
        {
            get
            {
                return boolMembers[nameof(GettingGeoLocation)];
            }
            set
            {
                this.Setter(nameof(GettingGeoLocation), value);
            }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Every key the property getters read must be added here, because a getter on a missing
        /// key throws KeyNotFoundException.
        /// </summary>
        private void InitializeMembers()
        {
            boolMembers.Add("Enabled", false);
            stringMembers.Add("URL", CONST_JSON_URL_DEFAUTL);
            stringMembers.Add("Key", "");
            this.timeSpanMembers.Add("DayTime", System.TimeSpan.FromSeconds(0));
            SettingsOfPowerMode = new JSonSettingsModeGroup(parentConfiguration);
            SettingsOfBatteryMode = new JSonSettingsModeGroup(parentConfiguration);
            boolMembers.Add("RemoveNotSentMessage", false);
            boolMembers.Add("RemoteConfEnabled", false);
            byteMembers.Add(nameof(this.JSONVersion), DEFAULT_VALUE_JSON_VERSION);
            byteMembers.Add(nameof(this.JSONICCIDVer), DEFAULT_VALUE_JSON_ICCID_VER);
            boolMembers.Add(nameof(this.SendingToMelvitiaCloud), false);
            boolMembers.Add(nameof(this.GettingGeoLocation), false);
        }
        #endregion


        // CONSTRUCTORS
        /// <summary>
        /// Initializes a new instance of the Json.
        /// </summary>
        public Json(Configuration aParentConf) : base(aParentConf)
        {
            InitializeMembers();
        }


        #region IDataErrorInfo Members

        /// <summary>
        /// Always null, so errors are reported only per property through the indexer below.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        public string this[string propertyName]
        {
            get { return GetValidationError(propertyName, ValidationType.userInterfaceValidation); }
        }

        #endregion

        #region IConfigurationValidation Members

        /// <summary>
        /// Validate checks only the names in this list. GetValidationError returns null for any
        /// other property.
        /// </summary>
        private readonly string[] validatedProperties = { "URL" };

        public ValidationError ValidationError { get; set; }

        public virtual string GetValidationError(string aProperty, ValidationType aType)
        {
            string result = null;

            if (aProperty == "URL")
            {
                result = ValidateURL();
            }

            return result;
        }

        /// <summary>
        /// Clears the previous errors before collecting new ones, so an error fixed since the last
        /// run does not linger. ValidationError must be set before this is called, or the Clear
        /// call throws.
        /// </summary>
        public virtual bool Validate()
        {
            this.ValidationError.ErrorList.Clear();

            return ConfigurationValidation.IsValid(validatedProperties,
                new ConfigurationValidation.ValidationProcedure(GetValidationError), ValidationError);
        }

        /// <summary>
        /// Checks run in order and the first failure wins: length first, then space, then allowed
        /// characters. For example, a 90-character URL reports only the length error.
        /// </summary>
        private string ValidateURL()
        {
            // Because of the "*", an empty URL also passes this pattern.
            string URLRegEx = @"^([a-zA-Z0-9-_:;%!=+\.\?/])*\z";
            if (URL.Length > LEN_MODEM_JSON_URL)
                return string.Format(StrLocal.ExcMessage3, LEN_MODEM_JSON_URL);
            // A space is reported with its own message before the regex runs; any other whitespace
            // fails the regex.
            if (URL.Contains(" "))
                return StrLocal.URLSpaceError;
            if (!System.Text.RegularExpressions.Regex.IsMatch(URL, URLRegEx))
                return StrLocal.ExcMessage4;


            return null;
        }

        #endregion

    }

    /// <summary>
    /// Modem settings: SMS recipients and limits, SIM, mobile-data access, and the nested JSON
    /// upload settings in Gprs.
    /// </summary>
    public class UModem : OnConfigurationModelBase, System.ComponentModel.IDataErrorInfo, IConfigurationValidation
    {
        /// <summary>
        /// The upper bound, inclusive, for both daily SMS limits. For example, 1000 passes and 1001
        /// fails.
        /// </summary>
        private const int CONST_VALIDATION_MAX_SMS_PER_DAY_RANGE_MAX_VALUE = 1000;

        #region Properties

        /// <summary>
        /// Gets or sets the SMS alias mode.
        /// </summary>
        public SMSAliasModeEnum SMSAliasMode
        {
            get
            {
                // The value is stored as a byte, so casting it back can give a value that matches
                // no named member of the enum.
                return (SMSAliasModeEnum)byteMembers["SMSAliasMode"];
            }
            set
            {
                Setter("SMSAliasMode", (byte)value);
            }
        }

        /// <summary>
        /// Collection of SMS recipients
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<MsgRecipient> SMSRecipients { get; set; }

        /// <summary>
        /// Gets or sets a value indicating wether the SMS repeating alarm is enabled.
        /// </summary>
        public bool AlarmSMSRepeating
        {
            get
            {
                return boolMembers["AlarmSMSRepeating"];
            }
            set
            {
                Setter("AlarmSMSRepeating", value);
            }
        }

        /// <summary>
        /// Gets or sets the SMS alarm repeating interval in hours.
        /// </summary>
        public byte AlarmSMSRepeatingInterval
        {
            // The interval is in hours and defaults to 8. It is stored as a byte, so the range is
            // 0–255.
            get { return byteMembers["AlarmSMSRepeatingInterval"]; }
            set { Setter("AlarmSMSRepeatingInterval", value); }
        }

        public MsgSending SystemAlarmSMSRecipients { get; set; }
        public MsgSending MemoryLimitAlarmSMSRecipients { get; set; }
        public KeepAliveSMS KeepAliveSMS { get; set; }

        /// <summary>
        /// Gets or sets a value indicating wether the SMS sending limit per day is enabled.
        /// </summary>
        public bool SMSSendingLimitEnabled
        {
            get
            {
                return boolMembers["SMSSendingLimitEnabled"];
            }
            set
            {
                Setter("SMSSendingLimitEnabled", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the SMS sending limit (with battery) is enabled.
        /// </summary>
        public bool SMSSendingBattLimitEnabled
        {
            get
            {
                return boolMembers["SMSSendingBattLimitEnabled"];
            }
            set
            {
                Setter("SMSSendingBattLimitEnabled", value);
            }
        }

        /// <summary>
        /// Gets or sets the SMS sending limit per day.
        /// </summary>
        public int SMSSendingMaxPerDay
        {
            get
            {
                return intMembers["SMSSendingMaxPerDay"];
            }
            set
            {
                Setter("SMSSendingMaxPerDay", value);
            }
        }

        /// <summary>
        /// Gets or sets the SMS sending limit with battery per day.
        /// </summary>
        public int SMSSendingMaxPerDayWithBattery
        {
            get
            {
                return intMembers["SMSSendingMaxPerDayWithBattery"];
            }
            set
            {
                Setter("SMSSendingMaxPerDayWithBattery", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the SIM is to be used.
        /// </summary>
        public bool UseSIM
        {
            get
            {
                return boolMembers["UseSIM"];
            }
            set
            {
                Setter("UseSIM", value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the SMS sending is to be enabled.
        /// </summary>
        public bool SupportSMS
        {
            get
            {
                return boolMembers["SupportSMS"];
            }
            set
            {
                Setter("SupportSMS", value);
            }
        }

        /// <summary>
        /// Gets or sets the SIM pin number.
        /// </summary>
        /// <remarks>The length of pin is 4 digits.</remarks>
        public string SIMPin
        {
            get
            {
                return stringMembers["SIMPin"];
            }
            set
            {
                Setter("SIMPin", value);
            }
        }

        /// <summary>
        /// Gets or sets Access Point Name (APN).
        /// </summary>
        /// <remarks>Maximum length of APN is 63 bytes.</remarks>
        public string APN
        {
            get { return stringMembers["APN"]; }
            set { Setter("APN", value); }
        }
        /// <summary>
        /// Gets or sets the GPRS login.
        /// </summary>
        /// <remarks>Maximum length of login is 15 bytes.</remarks>
        public string Login
        {
            get { return stringMembers["Login"]; }
            set { Setter("Login", value); }
        }
        /// <summary>
        /// Gets or sets the GPRS password.
        /// </summary>
        /// <remarks>Maximum length of password is 15 bytes.</remarks>
        public string Password
        {
            get { return stringMembers["Password"]; }
            set { Setter("Password", value); }
        }

        public Json Gprs { get; set; }

        #endregion
        #region IDataErrorInfo Members

        public string Error
        {
            get { return null; }
        }

        public string this[string propertyName]
        {
            get { return GetValidationError(propertyName, ValidationType.userInterfaceValidation); }
        }

        #endregion

        #region IConfigurationValidation Members

        /// <summary>
        /// SMSRecipients is listed here but has no case in GetValidationError, so it always comes
        /// back null.
        /// </summary>
        private readonly string[] validatedProperties = { "SMSSendingMaxPerDay", "SMSSendingMaxPerDayWithBattery", "SMSRecipients", "SIMPin" };

        public ValidationError ValidationError { get; set; }

        public virtual string GetValidationError(string aProperty, ValidationType aType)
        {
            string result = null;

            switch (aProperty)
            {
                case "SMSSendingMaxPerDay":
                    result = ValidateMaxPerDay(SMSSendingMaxPerDay);
                    break;
                case "SMSSendingMaxPerDayWithBattery":
                    result = ValidateMaxPerDay(SMSSendingMaxPerDayWithBattery);
                    break;

                // The length check runs second and overwrites the digit error. For example,
                // "12a45" reports the length error, not the digit error. An empty PIN fails the
                // regex, and a null PIN would throw.
                case "SIMPin":
                    if (!System.Text.RegularExpressions.Regex.IsMatch(SIMPin, @"^\d+$"))
                        result = Resources.StrLocal.PINNumber0To9999;
                    if (SIMPin.Length > 4)
                        result = Resources.StrLocal.ExcMessage20;
                    break;
            }

            return result;
        }

        public virtual bool Validate()
        {
            this.ValidationError.ErrorList.Clear();

            return ConfigurationValidation.IsValid(validatedProperties,
                new ConfigurationValidation.ValidationProcedure(GetValidationError), ValidationError);
        }

        /// <summary>
        /// Used for both the mains-power and the battery daily limit. Negative values are rejected
        /// along with values above the maximum.
        /// </summary>
        private string ValidateMaxPerDay(int aValue)
        {
            if ((aValue < 0) || (aValue > CONST_VALIDATION_MAX_SMS_PER_DAY_RANGE_MAX_VALUE))
            {
                return string.Format(Resources.StrLocal.ExcMessage35, CONST_VALIDATION_MAX_SMS_PER_DAY_RANGE_MAX_VALUE);
            }
            return null;
        }

        #endregion

        #region Private Methods

        private void InitializeMembers()
        {
            byteMembers.Add("SMSAliasMode", (byte)SMSAliasModeEnum.AliasOnly);

            SMSRecipients = new System.Collections.ObjectModel.ObservableCollection<MsgRecipient>();

            boolMembers.Add("AlarmSMSRepeating", true);

            SystemAlarmSMSRecipients = new MsgSending(parentConfiguration);
            MemoryLimitAlarmSMSRecipients = new MsgSending(parentConfiguration);

            KeepAliveSMS = new KeepAliveSMS(parentConfiguration);
            byteMembers.Add("AlarmSMSRepeatingInterval", 8);

            boolMembers.Add("SMSSendingLimitEnabled", false);
            boolMembers.Add("SMSSendingBattLimitEnabled", false);

            // The defaults, 500 on mains and 50 on battery, sit inside the 0–1000 range that
            // validation accepts.
            intMembers.Add("SMSSendingMaxPerDay", 500);
            intMembers.Add("SMSSendingMaxPerDayWithBattery", 50);

            boolMembers.Add("UseSIM", false);
            boolMembers.Add("SupportSMS", true);

            // This default of "0000" passes both PIN checks: it is all digits and four characters
            // long.
            stringMembers.Add("SIMPin", "0000");

            stringMembers.Add("APN", "internet");
            stringMembers.Add("Login", "");
            stringMembers.Add("Password", "");


            // The JSON settings are created last, and they share the same parent configuration as
            // the modem.
            Gprs = new Json(parentConfiguration);
        }
        #endregion



        public UModem(Configuration aParentConfiguration) : base(aParentConfiguration)
        {
            InitializeMembers();
        }
    }
}
