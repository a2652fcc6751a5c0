/*
 * Inspector editor contract: an editor is bound to a control and to any target object, builds an
 * inspector GameObject and is released through Destroy.
 */
namespace Common
{
    using global::Common._evbevelControl;
    using UnityEngine;

    public interface IEditor
    {
        string BarIcon { get; }
        string BarTitle { get; }
        string BarTitleGroup { get; set; }

        IControl _evbeVelControl { get; set; }

        object Target { get; set; }

        GameObject CreateInspectorGui();

        void Destroy();
    }
}
