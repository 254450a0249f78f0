using SharpPcap;

namespace DeviceDescriptions
{
    /// <summary>
    /// One adapter as a list shows it: FriendlyName for the text, GetDevice for the adapter itself.
    /// </summary>
    public class CaptureDeviceInfo
    {
        private readonly LivePcapDevice device;

        public CaptureDeviceInfo(LivePcapDevice device)
        {
            this.device = device;
        }

        /// <summary>The system's friendly name of the adapter, else its description, else its name.</summary>
        public string FriendlyName
        {
            get { return device.Interface.FriendlyName ?? device.Description ?? device.Name; }
        }

        public LivePcapDevice GetDevice()
        {
            return device;
        }
    }
}
