using System.Collections;
using Com.HP.App.HPTools;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    /// <summary>
    /// Base for email alert mappers. The enabled flag and SMTP server are kept in the persistence
    /// store per device port; the rest is left to subclasses.
    /// </summary>
    public abstract class EMailAlertsPageHelperElementMapper : UiElementMapper, EMailAlertsPageElementMapper
    {
        protected EMailAlertsPageHelperElementMapper(XmlObjectManager xmlObjManager)
            : base(xmlObjManager)
        {
        }

	/// <summary>
        /// Retrieves a value indicating whether the email alerts are enabled or not
	/// </summary>
        /// <returns>A boolean indicating whether the email alerts are enabled</returns>
	public bool EmailAlertsEnabled
	{
            get
            {
                // Keyed by the device port name, so each device keeps its own value. The explicit
                // cast throws if another type was stored under this key.
                PersistedBoolean cachedValue = (PersistedBoolean)PersistenceManager.GetObject(ObjectManager.Device.PortName, "EmailAlertsEnabled");
                if (cachedValue != null)
                {
                    return cachedValue.BooleanValue;
                }
                // Nothing stored yet for this port reads as disabled.
                return false;
            }
            set
            {
                PersistedBoolean cachedValue = new PersistedBoolean(value);
                // Only the persistence store is updated here. The key must stay identical to the
                // getter's key, or reads fall back to false.
                PersistenceManager.SetObject(ObjectManager.Device.PortName, "EmailAlertsEnabled", cachedValue);
            }
	}
	
	/// <summary>
        /// Retrieves the SMTP server name
	/// </summary>
        /// <returns>A string containing the SMTP server name</returns>
	public string SMTPServer
	{
            get
            {
                // Same per-port key scheme as EmailAlertsEnabled. The cast throws if a
                // non-PersistedString sits under this key.
                PersistedString cachedValue = (PersistedString)PersistenceManager.GetObject(ObjectManager.Device.PortName, "SMTPServer");
                if (cachedValue != null)
                {
                    return cachedValue.StringValue;
                }
                // Null means no server has been stored for this port.
                return null;
            }
            set
            {
                PersistedString cachedValue = new PersistedString(value);
                PersistenceManager.SetObject(ObjectManager.Device.PortName, "SMTPServer", cachedValue);
            }
	}
	
	/// <summary>
	/// Retrieves a list of configured email addresses.
	/// </summary>
	/// <returns>An ArrayList(EmailAddressInfo) corresponding to a list of configured email addresses</returns>
	public abstract ArrayList EmailAddressList { get; }
	
	/// <summary>
        /// Retrieves the maximum email address character length
	/// </summary>
        /// <returns>An integer corresponding to the maximum email address character size</returns>
	public abstract int EmailAddressStringLength { get;	}
	
	/// <summary>
        /// Sets the specified email address
	/// </summary>
        /// <param name="emailAddr">Email address</param>
        /// <param name="addressPosition">Ordinal position of email address in email address listing</param>
	public abstract void SetEmailAddress(string emailAddr, UiEmailAddressIds addressPosition);
	
	/// <summary>
	/// Retrieves a list of email alerts supported two or four line control panel display
	/// </summary>
	/// <returns>An ArrayList(string) corresponding to supported email alerts</returns>
	public abstract ArrayList SupportedEmailAlertList { get; }

	/// <summary>
		/// Retrieves a list of enabled email alerts
	/// </summary>
	/// <param name="emailAddressId">Ordinal position of email address in email address list</param>
		/// <returns>An ArrayList containing the enabled email alerts</returns>
	public abstract ArrayList GetEnabledEmailAlertsList(UiEmailAddressIds emailAddressId);

	/// <summary>
        /// Sets the enabled email alerts
	/// </summary>
        /// <param name="emailAddressId">Ordinal position of email address in email address list</param>
        /// <param name="enabledEmailAlerts">ArrayList containing the mapped email alert list items</param>
	public abstract void SetEnabledEmailAlertsList(UiEmailAddressIds emailAddressId, ArrayList enabledEmailAlerts);

        public abstract void WriteSettings(XmlObjectManager.SetType setMethod);

    }
}
