/*
 * One effect kind; ChatChannel.Create uses its name to find an effect pool.
 */
namespace Activities
{
    public enum CameraEffectKind
    {
        a
    }
}
