namespace TortaRo
{
    /// <summary>
    /// Operation named with each request handed to Client.SendMessage. Every operation sends one frame
    /// and waits for one reply; the value only tells the calls apart.
    /// </summary>
    internal enum ConnectionOperation
    {
        Unspecified = 0,
        ReadAndWrite = 1,
        Write = 2,
        Xml = 3,
        Request = 4,
        SocketIO = 5,
        ActionExecution = 6,
        Readout = 7,
        OneWay = 8,
        Normal = 9,
        PingOperation = 10,
        Query = 11,
        Login_V3 = 12,
    }
}
