using System;
using System.Collections;
using System.IO;
using Com.HP.App.HPTools.ValdeLor;

namespace Com.HP.App.HPFaxUtilities
{
    /// <summary>
    /// Deletes a device's stored fax data: each fax is a folder below the fax data folder holding
    /// documents of the filter's types. Faxes older than the days go first, then the oldest until
    /// what is left is under the size (in MB).
    /// </summary>
    public class LogDataScrubber
    {
        private string _devRef;
        private int _numDays;
        private int _numMBytes;
        private string _faxDataFolder;
        private string[] _types;

        public LogDataScrubber(string devRef, int numDays, int numMBytes, string faxDataFolder, string filter)
        {
            _devRef = devRef;
            _numDays = numDays;
            _numMBytes = numMBytes;
            _faxDataFolder = faxDataFolder;
            _types = filter.Split(',');
        }

        public string DeviceReference
        {
            get { return _devRef; }
        }

        /// <summary>
        /// Deletes the old fax data, and drops the file reference of the fax log entries whose data is gone.
        /// </summary>
        public void DeleteOldFaxLogData(Hashtable faxLog)
        {
            if (!Directory.Exists(_faxDataFolder))
            {
                return;
            }

            // the fax folders, oldest first
            ArrayList faxes = new ArrayList();
            // Every nested folder is scanned. A folder counts as a fax only if it directly holds a
            // file of one of the filter's types.
            foreach (string folder in Directory.GetDirectories(_faxDataFolder, "*", SearchOption.AllDirectories))
            {
                if (HoldsFax(folder))
                {
                    faxes.Add(new DirectoryInfo(folder));
                }
            }
            // Oldest first, so once the loop stops, every fax kept is newer than every fax
            // deleted.
            faxes.Sort(new OldestFirst());

            long size = 0;
            foreach (DirectoryInfo fax in faxes)
            {
                size += Size(fax);
            }

            DateTime oldest = DateTime.Now.AddDays(-_numDays);
            foreach (DirectoryInfo fax in faxes)
            {
                // A limit of 0 or less is off. The loop stops at the first fax that is neither too
                // old nor needed to get under the size, because all later faxes are newer.
                bool tooOld = _numDays > 0 && fax.LastWriteTime < oldest;
                // Example: 5 MB is 5 * 1024 * 1024 = 5242880 bytes. The long cast keeps large
                // limits from overflowing int.
                bool tooMuch = _numMBytes > 0 && size >= (long)_numMBytes * 1024 * 1024;
                if (!tooOld && !tooMuch)
                {
                    break;
                }

                DebugOutput.WriteLine("LogDataScrubber: {0}, deleting fax data {1}", 3, _devRef, fax.FullName);
                // Only files directly in the folder are counted. The size is read before Delete,
                // since the folder is gone afterwards.
                size -= Size(fax);
                fax.Delete(true);
                if (faxLog != null)
                {
                    foreach (FaxLogEntry entry in faxLog.Values)
                    {
                        // A log reference may end in a separator, so it is trimmed before it is
                        // compared with the deleted folder's full path.
                        if (entry.FileReference != null && Path.GetFullPath(entry.FileReference).TrimEnd(Path.DirectorySeparatorChar) == fax.FullName)
                        {
                            entry.FileReference = null;
                        }
                    }
                }
            }
        }

        private bool HoldsFax(string folder)
        {
            foreach (string type in _types)
            {
                if (Directory.GetFiles(folder, "*." + type.Trim()).Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        private static long Size(DirectoryInfo fax)
        {
            long size = 0;
            foreach (FileInfo file in fax.GetFiles())
            {
                size += file.Length;
            }
            return size;
        }

        private class OldestFirst : IComparer
        {
            public int Compare(object x, object y)
            {
                return ((DirectoryInfo)x).LastWriteTime.CompareTo(((DirectoryInfo)y).LastWriteTime);
            }
        }
    }
}
