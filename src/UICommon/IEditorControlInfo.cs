/*
 * Builds a hierarchy tree name string for a control inside a composite control.
 */
using Common._evbevelControl;

namespace UICommon
{
    public interface IEditorControlInfo
    {
        string GetHierachyTreeName(IControl compositeControl, IControl targetControl);
    }
}
