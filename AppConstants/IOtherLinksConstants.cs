namespace Com.HP.App.AppConstants
{
    /// <summary>
    /// *******************************************************************************
    /// Used to hold an arbitrary set of constants that do not fit into another category.
    /// </summary>
    public struct IOtherLinksConstants
    {
        public static readonly string DefaultSupportURLKey  = "defaultSupportURL";
        public static readonly string HubLinkProductIDKey   = "hubLinkProductID";
        public static readonly string DefaultRegisterURLKey = "defaultRegisterURL";
        public static readonly string ProductCustomLinkKey  = "customLinkURL";
        /// <summary>
        /// Both default URLs start with HPDotComURL but are separate literals, so changing the host
        /// there leaves these two unchanged.
        /// </summary>
        public static readonly string DefaultSupportURL     = "http://www.vendor.example/go/support";
        public static readonly string DefaultRegisterURL    = "http://www.vendor.example/go/register";
        public static readonly string HPDotComURL           = "http://www.vendor.example";
    }
}
