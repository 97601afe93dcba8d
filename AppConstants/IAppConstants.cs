namespace Com.HP.App.AppConstants
{
    /// <summary>
    /// Kept as text so the leading zero survives; parsing it gives 1.
    /// </summary>
    public struct IAppConstants_ErrorConstants
    {
        /// <summary>
        /// Non error event
        /// </summary>
        public static readonly string Non_Error_Event = "01";
    }
}
