namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    /// <summary>
    /// Contains information about a color usage log job such as the 
    /// job name, how many sides were in color, the date/time, the application id, and so on.
    /// </summary>
    public abstract class ColorUsageJobLogEntry
    {
        /// <summary>
        /// The date and time of the log entry.
        /// </summary>
        public abstract string JobDateTime { get; }

        /// <summary>
        /// The user id that requested the print.
        /// </summary>
        public abstract string JobUserId { get; }

        /// <summary>
        /// The job name of the request.
        /// </summary>
        public abstract string JobName { get; }

        /// <summary>
        /// The software application id that sent the job.
        /// </summary>
        public abstract string JobApplicationId { get; }

        /// <summary>
        /// The number of monochromatic sides.
        /// </summary>
        public abstract int JobMonoSides { get; }

        /// <summary>
        /// The number of color sides.
        /// </summary>
        public abstract int JobColorSides { get; }

        /// <summary>
        /// The total number of sides in the job.
        /// </summary>
        public abstract int JobTotalSides { get; }
    }
}
