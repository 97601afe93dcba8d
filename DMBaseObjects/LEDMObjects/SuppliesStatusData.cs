using System;

namespace Com.HP.App.HPToolkit.HPXML.LEDMObjects
{
    /// <summary>
    /// This class contains the relevant fields of information for
    /// a consumable.  The elementMapper strips the information out
    /// of the SuppliesStatusTable into the SuppliesStatusData and grabs 
    /// references to the other associated lists.
    /// </summary>
    public class SuppliesStatusData
    {
        /// <summary>
        /// The five enum fields have no setters and are assigned only by the constructor, so they
        /// stay fixed for the object's lifetime.
        /// </summary>
        private UiElementMapper.UiConsumableLabelCodes _labelCode;
        /// <summary>
        /// Consumable label.
        /// </summary>
        public UiElementMapper.UiConsumableLabelCodes labelCode { get { return _labelCode; } }

        private UiElementMapper.UiConsumablesAuthorizationState _state;
        /// <summary>
        /// Consumable state.
        /// </summary>
        public UiElementMapper.UiConsumablesAuthorizationState state { get { return _state; } }

        private UiElementMapper.UiConsumablesMeasuredQuantityState _measuredQuantityState;
        /// <summary>
        /// Consumable measured amount.
        /// </summary>
        public UiElementMapper.UiConsumablesMeasuredQuantityState measuredQuantityState { get { return _measuredQuantityState; } }

        private UiElementMapper.UiConsumablesBrandOptions _brandOption;
        /// <summary>
        /// Consumable brand.
        /// </summary>
        public UiElementMapper.UiConsumablesBrandOptions brandOption { get { return _brandOption; } }

        private UiElementMapper.UiConsumableStateAction _stateAction;
        /// <summary>
        /// Consumable action.
        /// </summary>
        public UiElementMapper.UiConsumableStateAction stateAction { get { return _stateAction; } }

        /// <summary>
        /// Null means not reported; unlike the numeric and date fields there is no Supported flag
        /// for it.
        /// </summary>
        private string _partNumber;
        /// <summary>
        /// Return the part number for the consumable.
        /// </summary>
        public string partNumber
        {
            set { _partNumber = value; }
            get { return _partNumber; }
        }

        private bool _percentRemainingSupported;
        /// <summary>
        /// Return if the consumable supports percentRemaining.
        /// </summary>
        public bool percentRemainingSupported { get { return _percentRemainingSupported; } }

        private decimal _percentRemaining;
        /// <summary>
        /// The percent of the consumable remaining.
        /// </summary>
        public decimal percentRemaining
        {
            set { 
                    _percentRemaining = value;
                    // Any assigned value, including 0, marks the field as reported, which is how a
                    // real zero is told apart from an unsupported field. Nothing resets the flag,
                    // so once set it stays true.
                    _percentRemainingSupported = true;
                }
            get { return _percentRemaining; }
        }

        private bool _pagesRemainingSupported;
        /// <summary>
        /// Return if the consumable supports the pages remaining field.
        /// </summary>
        public bool pagesRemainingSupported { get { return _pagesRemainingSupported; } }

        private int _pagesRemaining;
        /// <summary>
        /// The pages remaining for the consumable.
        /// </summary>
        public int pagesRemaining
        {
            set { 
                    _pagesRemaining = value;
                    // Same rule as percentRemaining: the setter alone turns the flag on.
                    _pagesRemainingSupported = true;
                }
            get { return _pagesRemaining; }
        }

        /// <summary>
        /// Like partNumber, null means not reported; neither ToString nor DetailsToString includes
        /// this field.
        /// </summary>
        private string _serialNumber;
        /// <summary>
        /// Serial number for the consumable if available.  Sometimes this field is
        /// unsupported or not set by the manufacturer.
        /// </summary>
        public string serialNumber
        {
            set { _serialNumber = value; }
            get { return _serialNumber; }
        }

        private bool _pagesPrintedSupported;
        /// <summary>
        /// Return if the consumable supports the pages printed field.
        /// </summary>
        public bool pagesPrintedSupported { get { return _pagesPrintedSupported; } }

        private int _pagesPrinted;
        /// <summary>
        /// The number of pages printed using this consumable.
        /// </summary>
        public int pagesPrinted
        {
            set { 
                    _pagesPrinted = value;
                    _pagesPrintedSupported = true;
                }
            get { return _pagesPrinted; }
        }

        private bool _installDateSupported;
        /// <summary>
        /// Return if the consumable supports the install date field.
        /// </summary>
        public bool installDateSupported { get { return _installDateSupported; } }

        /// <summary>
        /// Holds DateTime.MinValue until set; check installDateSupported before using it.
        /// </summary>
        private DateTime _installDate;
        /// <summary>
        /// The date the consumable was installed into this printer.
        /// </summary>
        public DateTime installDate
        {
            set { 
                    _installDate = value;
                    _installDateSupported = true;
                }
            get { return _installDate; }
        }

        private bool _lastUseDateSupported;
        /// <summary>
        /// Returns if the consumable supports the last use date field.
        /// This may be distinct from the install date.
        /// </summary>
        public bool lastUseDateSupported { get { return _lastUseDateSupported; } }

        private DateTime _lastUseDate;
        /// <summary>
        /// The date the consumable was last used.  This can differ from the
        /// install date when a printer is unplugged and the consumable not used for
        /// a time.  Usage could be seen as the difference between the two fields.
        /// </summary>
        public DateTime lastUseDate
        {
            set { 
                    _lastUseDate = value;
                    // Tracked separately from installDate; setting one date does not mark the
                    // other as supported.
                    _lastUseDateSupported = true;
                }
            get { return _lastUseDate; }
        }

        /// <summary>
        /// Constructor for the consumable object.
        /// The basic attributes of the consumable are set at constructions; other fields
        /// depend on printer support and can be blank.  The fields are intended to be set
        /// by accessors.
        /// </summary>
        /// <param name="labelCode">Consumable label.</param>
        /// <param name="state">The state of the consumable.</param>
        /// <param name="measuredQuantityState">The amount of the consumable left.</param>
        /// <param name="brandOption">The source of the consumable.</param>
        /// <param name="stateAction">The corrective action to take based on the consumable state.</param>
        public SuppliesStatusData(UiElementMapper.UiConsumableLabelCodes labelCode,
                                            UiElementMapper.UiConsumablesAuthorizationState state,
                                            UiElementMapper.UiConsumablesMeasuredQuantityState measuredQuantityState,
                                            UiElementMapper.UiConsumablesBrandOptions brandOption,
                                            UiElementMapper.UiConsumableStateAction stateAction)
        {
            _labelCode = labelCode;
            _state = state;
            _measuredQuantityState = measuredQuantityState;
            _brandOption = brandOption;
            _stateAction = stateAction;
            // The Supported flags start false so that DetailsToString prints only fields the
            // mapper actually filled in through the setters.
            _partNumber = null;
            _percentRemainingSupported = false;
            _pagesRemainingSupported = false;
            _pagesPrintedSupported = false;
            _installDateSupported = false;
            _lastUseDateSupported = false;
        }

        /// <summary>
        /// Concatenates the basic consumable information into a display string.
        /// </summary>
        /// <returns>The description of the consumable.</returns>
        public override string ToString()
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            // Enum ToString yields the member name, or the numeric value when the device supplied
            // a value with no matching member.
            result.Append(_labelCode.ToString()).Append(": ")
                        .Append("State: ").Append(_state.ToString())
                        .Append(", Measured qty: ").Append(_measuredQuantityState.ToString())
                        .Append(", Brand: ").Append(_brandOption.ToString())
                        .Append(", Action: ").Append(_stateAction.ToString());
            return result.ToString();
        }
        /// <summary>
        /// Returns detailed information about all available fields of this
        /// consumable object.
        /// </summary>
        /// <returns>Detailed information about the consumable.</returns>
        public string DetailsToString()
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            // The part number is always printed; a null part number appends nothing, leaving "Part
            // number: " with no value after it.
            result.Append(_labelCode.ToString()).Append(" details: ")
                    .Append("Part number: ").Append(_partNumber);
            // Each optional field appears only after its setter has run at least once.
            if (_percentRemainingSupported)
                result.Append(", Percent remaining: ").Append(_percentRemaining.ToString());
            if (_pagesRemainingSupported)
                result.Append(", Pages remaining: ").Append(_pagesRemaining.ToString());
            if (_pagesPrintedSupported)
                result.Append(", Pages printed: ").Append(_pagesPrinted.ToString());
            // ToShortDateString follows the current culture and drops the time of day.
            if (_installDateSupported)
                result.Append(", Install date: ").Append(_installDate.ToShortDateString());
            if (_lastUseDateSupported)
                result.Append(", Last used date: ").Append(_lastUseDate.ToShortDateString());
            return result.ToString();
        }
    }
}
