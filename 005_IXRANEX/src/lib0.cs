namespace IXRANEX
{
    /// <summary>
    /// The binary codec of the I/O frames, as IXRANEX hands it to the I/O services.
    /// </summary>
    public class lib0 : Serialization.BinaryCodecBase
    {
    }
}
