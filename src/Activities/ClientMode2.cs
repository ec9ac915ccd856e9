/*
 * Five client modes; Single and CLIENT_SINGLE alias Offline, b aliases Demo.
 */
namespace Activities
{
    public enum ClientMode2
    {
        Online,
        Offline,
        Demo,
        NoStar,
        Replay,
        Single = Offline,
        CLIENT_SINGLE = Offline,
        b = Demo
    }
}
