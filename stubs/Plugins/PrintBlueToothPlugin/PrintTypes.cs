// Replacement for the data types of another maker's Unity plugin TinyG.PrintBlueToothPlugin.
namespace TinyG.PrintBlueToothPlugin
{
    public class PrintItems
    {
        public string Item { get; set; }
        public string Point { get; set; }
    }

    public class InfoDeviceUsb
    {
        public string productName;
        public int deviceID;
        public int deviceProtocol;
        public string deviceName;
        public string manufactureName;
    }

    /// <summary>Plain ints, since they go into Java calls.</summary>
    public static class AlignType
    {
        public const int CENTER = 1;
    }

    public static class FormatTextType
    {
        public const int TEXT_FORMAT_HEADER_BOLD = 1;
    }
}
