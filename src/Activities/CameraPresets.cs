/*
 * Three presets; Default, Visitor and kResPosition share the first value.
 */
namespace Activities
{
    public enum CameraPresets
    {
        a,
        b,
        c,
        Default = a,
        Visitor = a,
        kResPosition = a
    }
}
