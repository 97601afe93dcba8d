namespace Com.HP.App.AppConstants
{
    /// <summary>
    /// Static readonly rather than const, so other assemblies read this value at run time instead
    /// of compiling in a copy.
    /// </summary>
    public struct IAssembly_Errors
    {
        /// <summary>
        /// Assembly version tag of the HPFaxUtilities error events
        /// </summary>
        public static readonly string HPFaxUtilities_ErrorVer = "HPFaxUtilities";
    }

    /// <summary>
    /// These codes are two-digit strings. Compare them as text, "02", not as the number 2.
    /// </summary>
    public struct IHPFaxUtilities_ErrorConstants
    {
        /// <summary>
        /// The fax data could not be read from the device
        /// </summary>
        public static readonly string Read_Fax_Upload_Data_Error = "02";

        /// <summary>
        /// The phone book could not be restored to the device
        /// </summary>
        public static readonly string Restore_PhoneBook_Error = "03";
    }
}
