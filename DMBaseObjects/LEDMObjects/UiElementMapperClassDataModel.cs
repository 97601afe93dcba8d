namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    /// <summary>
    /// The device data model a UiElementMapper class of UiElementMapperClasses.xml is written for.
    /// </summary>
    public enum UiElementMapperClassDataModel
    {
        /// <summary>
        /// Entries in UiElementMapperClasses.xml are compared with these members after
        /// XmlSerializer reads them by name, so a rename must match that file.
        /// </summary>
        PLSDM
    }
}
