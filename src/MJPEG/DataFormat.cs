namespace MJPEG
{
    /// <summary>
    /// How a channel's frames are picked from the capture; the value is the index in the
    /// data format combo box.
    /// </summary>
    public enum DataFormat
    {
        IP = 0,
        MAC = 1
    }
}
