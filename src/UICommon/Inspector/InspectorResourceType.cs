/*
 * Kinds of resource the inspector handles, with None as the zero default.
 */
namespace UICommon.Inspector
{
    public enum InspectorResourceType
    {
        None,
        Sprite,
        Gif,
        Video,
        Audio,
    }
}
