using Com.HP.App.HPToolkit.HPXML.LEDMObjects;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    /// <summary>
    /// Abstract class defining the interface to the elements of the
    /// ColorUsageLog page.  New methods can be added, but removing
    /// an existing method will require changes to code using this object.
    /// </summary>
    public abstract class ColorUsageLogPageElementHelperMapper : UiElementMapper, ColorUsageLogElementMapper
    {
            /// <summary>
            /// Device's product name.
            /// This is used for informative purposes.
            /// </summary>
            public abstract string ProductName { get; }

            /// <summary>
            /// The product serial number for this printer.
            /// This is used for informative purposes.
            /// </summary>
            public abstract string ProductSerialNumber { get; }

            /// <summary>
            /// List of jobs comprising the ColorUsageLog entries.
            /// </summary>
            public abstract ColorUsageJobLogEntry[] ColorUsageJobLogList { get; }

            /// <summary>
            /// The total number of log entries.
            /// </summary>
            public abstract int LogTotalEntries { get; }

            /// <summary>
            /// The total number of monochromatic sides for all jobs in the log.
            /// </summary>
            public abstract int LogTotalMonoSides { get; }

            /// <summary>
            /// The total number of color sides for all jobs in the log.
            /// </summary>
            public abstract int LogTotalColorSides { get; }

            /// <summary>
            /// The sum of monochromatic sides (LogTotalMonoSides) and color
            /// sides (LogTotalColorSides).
            /// </summary>
            public abstract int LogTotalSides { get; }

            /// <summary>
            /// Clear the current log.
            /// This is a destructive operation.
            /// </summary>
            public abstract void ClearColorUsageJobLog();

            /// <summary>
            /// ColorUsageLogPageElement constructor: Initializes some parameters from UiElementMapper
            /// with the XmlObjectManager to interact with the device.
            /// </summary>
            /// <param name="xmlObjManager">The XmlObjectManager object.</param>
            protected ColorUsageLogPageElementHelperMapper(XmlObjectManager xmlObjManager)
                    : base(xmlObjManager)
            {
            }
    }
}
