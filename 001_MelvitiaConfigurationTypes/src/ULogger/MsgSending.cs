namespace Melvitia.Configuration.Types.ULogger
{
    /// <summary>
    /// Whom a message goes to.
    /// </summary>
    public class MsgSending : OnConfigurationModelBase
    {
        public MsgSending(Configuration aParentConf) : base(aParentConf)
        {
        }
    }

    /// <summary>
    /// Keep-alive SMS options for one type of power source.
    /// </summary>
    public class KeepAliveSMSModeItem : OnConfigurationModelBase
    {
        public KeepAliveSMSModeItem(Configuration aParentConf) : base(aParentConf)
        {
        }
    }

    /// <summary>
    /// One SMS recipient.
    /// </summary>
    public class MsgRecipient
    {
    }
}
