namespace MJPEG
{
    /// <summary>
    /// What the graph plots for each frame; the value is the index in the graph type combo box,
    /// and the default draws nothing.
    /// </summary>
    public enum CaptureStatus
    {
        t0_None = 0,
        t1_Duration = 1,
        t2_PacketCount = 2,
        t3_FileSize = 3
    }
}
