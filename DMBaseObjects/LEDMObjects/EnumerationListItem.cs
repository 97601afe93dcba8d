using System;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    /// <summary>
    /// Use this class to management each item in an enumerated list.  This class
    /// will use the index in the localization files to get a localized display
    /// string for the object.  The localized display string will then be available
    /// to other client applications (*e.g.* the HPToolkitExplorer) to display
    /// the localized value in a combo-box.
    /// </summary>
    public class EnumerationListItem
    {
        /// <summary>
        /// Stays null until a caller assigns DisplayString, and ToString returns it as is, so an
        /// item shown before localization displays no text.
        /// </summary>
        private string _displayString;
        /// <summary>
        /// The display string will get populated via the localization files.  It contains
        /// a language specific value of the enumeration.
        /// </summary>
        public string DisplayString
        {
            // Write-only; the value is read back only through ToString.
            set { _displayString = value; }
        }

        /// <summary>
        /// Set only in the constructor and never null afterwards, because the constructor throws
        /// before assigning a null.
        /// </summary>
        private string _itemString;

        /// <summary>
        /// The passed in string of the enumeration used to find the correct localized version
        /// of the value.  Also, this value is used in setting the 'mark' value of a particular
        /// enumeration entry which is used to fill some object fields at the Service level.
        /// </summary>
        public string itemString
        {
            get { return _itemString; }
        }

        private string _itemData;
        /// <summary>
        /// The string data to be stored.  This is not meant to be displayed but is used in set operations
        /// to the device.
        /// </summary>
        public string itemData
        {
            get { return _itemData; }
        }

        private bool _localize;
        /// <summary>
        /// Indicates if the item has already been localized. Items that have not already been localized
        /// will be localized and receive a DisplayString,
        /// </summary>
        public bool localize
        {
            get { return _localize; }
        }

        /// <summary>
        /// Constructor for the EnumerationListItem object.  
        /// </summary>
        /// <param name="itemString">A string used to localize the string (find the localized string value) and
        /// to store the 'mark is' value used in some objects.</param>
        /// <param name="itemData">A string which will be used in set operations to set a particular value.</param>
        /// <param name="localize">Indicates if itemString has already been localized.</param>
        public EnumerationListItem(string itemString, string itemData, bool localize)
        {
            // if any of the constructor arguments have been passed in as nulls we can
            // argue that this class is being used in error since a lot of assumptions are
            // made here (i.e. combo box index is what is used to set the 'mark is' values).
            if (itemString != null && itemData != null)
            {
                // Both strings are required, but an empty string passes this check; only null
                // leads to the exception below.
                _itemString = itemString;
                _itemData = itemData;
                // Stored as given; nothing in this class acts on the flag.
                _localize = localize;
            }
            else
                throw new Exception("EnumerationListItem: Null parameter passed into constuctor:  stringIndex = " + itemString
                                            + ", data = " + itemData);
        }

        /// <summary>
        /// This method creates a display string of the object that is localized to the user's language.
        /// </summary>
        /// <returns>The localized display string.</returns>
        public override string ToString()
        {
            // Returns null, not itemString, when DisplayString was never set.
            return _displayString;
        }
    }
}
