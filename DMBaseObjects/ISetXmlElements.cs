using Com.HP.App.HPToolkit.HPDevice;

namespace Com.HP.App.HPToolkit.HPXML
{
    /// <summary>
    /// Sets the elements of an XML document on a device.
    /// </summary>
    public interface ISetXmlElements
    {
        /// <returns>the error of the last device call, null when it succeeded</returns>
        string SetElements(ClientDevice device, string elements);

        /// <summary>
        /// Error text of the last device call, for callers that did not keep the SetElements
        /// result.
        /// </summary>
        string LastError { get; }
    }
}
