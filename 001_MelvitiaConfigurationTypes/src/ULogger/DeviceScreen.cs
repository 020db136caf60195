namespace Melvitia.Configuration.Types.ULogger
{
    /// <summary>
    /// One line on the device display: which sensor channel it shows and how the value is
    /// presented.
    /// </summary>
    public class DeviceScreenLine : OnConfigurationModelBase
    {
        #region Properties
        /// <summary>
        /// Gets the sensor channel id.
        /// </summary>
        public byte ChannelID
        {
            get { return byteMembers["ChannelID"]; }
            set { Setter("ChannelID", value); }
        }

        /// <summary>
        /// Gets the sensor screen line mode.
        /// </summary>
        public ScreenLineMode Mode
        {
            // The mode is stored as a byte and cast back, so an out-of-range byte gives an enum
            // value with no name.
            get { return (ScreenLineMode)byteMembers["Mode"]; }
            set { Setter("Mode", (byte)value); }
        }
        #endregion
        #region Private Members

        private void InitializeMembers()
        {
            byteMembers.Add("ChannelID", 0);
            byteMembers.Add("Mode", (byte)ScreenLineMode.InstantaneousValue);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DeviceScreenLine class.
        /// </summary>
        /// <param name="aParentConf">A parent configuration.</param>
        public DeviceScreenLine (Configuration aParentConf) : base(aParentConf)
        {
            InitializeMembers();
        }

        #endregion

    }

    /// <summary>
    /// The device display has two lines. Each one is its own object, and both share the parent
    /// configuration.
    /// </summary>
    public class DeviceScreen : OnConfigurationModelBase
    {
        #region Properties

        public DeviceScreenLine LineTop { get; set; }
        public DeviceScreenLine LineBottom { get; set; }

        #endregion
        #region Private Methods

        private void InitializeMembers()
        {            
            LineTop = new DeviceScreenLine(this.parentConfiguration);
            LineBottom = new DeviceScreenLine(this.parentConfiguration);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DeviceScreen class.
        /// </summary>
        /// <param name="aParentConf">A parent configuration.</param>
        public DeviceScreen (Configuration aParentConf) : base(aParentConf)
        {
            InitializeMembers();
        }

        #endregion



    }
}
