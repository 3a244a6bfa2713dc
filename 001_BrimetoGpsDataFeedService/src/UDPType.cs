namespace Brimeto.GpsDataFeedService
{
    // First byte of an iWM packet: its type.
    public enum UDPType
    {
        UDPTYPE_GPS = 0x11,
        UDPTYPE_RSSI = 0x12
    }

    // Second byte of an iWM packet: its index within the type.
    public enum UDPIndex
    {
        UDPINDEX_NAV = 0x01,
        UDPINDEX_STATUS = 0x02,
        UDPINDEX_RSSI = 0x02
    }
}
