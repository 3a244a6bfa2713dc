namespace Brimeto.GpsDataFeedServiceClient
{
    // Cellular signal levels of the tray icon; NO_SIGNAL is Form1's SIGNAL_LEVEL_NOT_SET.
    public enum modem_signal_lelvel
    {
        Disable = -1,
        NO_SIGNAL = -150,
        MARGINAL = 1,
        GOOD = 2,
        VERY_GOOD = 3,
        SOLID = 4
    }
}
