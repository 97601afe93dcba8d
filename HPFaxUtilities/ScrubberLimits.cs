using System;
using Com.HP.App.HPTools;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// How long and how much stored fax data a device keeps: days (IFaxConstants.FaxLogDaysDelete) and
    /// megabytes (IFaxConstants.FaxLogBytesToDelete); 0 is no limit.
    /// </summary>
    [Serializable]
    public class ScrubberLimits : IObjectPersistence
    {
        public int _numDays;
        public int _numBytes;

        /// <summary>
        /// Both values are stored as given, with no check of range or sign.
        /// </summary>
        public ScrubberLimits(int numDays, int numBytes)
        {
            _numDays = numDays;
            _numBytes = numBytes;
        }
    }
}
