/*
 * A MonoBehaviour control whose properties read and write its own GameObject: LayerIndex is the
 * sibling index, Name is the object's name, and Alpha lives on a CanvasGroup. Children are
 * attached by reparenting their objects under GetMountPoint, which is this object itself.
 */
using System;
using Common._evbevelControl.Components;
using UICommon._evbevelControl;
using UnityEngine;

namespace Common._evbevelControl
{
    /// <summary>
    /// 控件：a designer control on its GameObject; its children are controls on child objects.
    /// </summary>
    public class Control : UIMonoBehaviour, IControl
    {
        public bool UseStageEditor { get; set; }

        public virtual bool Is3dpControl => true;

        public bool IsInternalControl { get; }

        /// <summary>
        /// The object's sibling index.
        /// </summary>
        public int LayerIndex
        {
            get => transform.GetSiblingIndex();
            set => transform.SetSiblingIndex(value);
        }

        public string Name
        {
            get => gameObject.name;
            set
            {
                // Setting the same name again changes nothing and raises no NameChangedEvent.
                if (gameObject.name == value) return;
                gameObject.name = value;
                NameChangedEvent?.Invoke(value);
            }
        }

        public string LayerName { get; set; }

        public IControl SceneNodeControl => this;

        /// <summary>
        /// Opacity, kept by a CanvasGroup on the object.
        /// </summary>
        public float Alpha
        {
            // Reading Alpha adds a CanvasGroup when none exists yet.
            get => CanvasGroup.alpha;
            set => CanvasGroup.alpha = value;
        }

        public ControlLayout ControlLayout { get; set; }

        public event Action<string> NameChangedEvent;

        public string Data { get; set; }

        public ControlTransform controlTransform => GetComponent<ControlTransform>();

        private CanvasGroup CanvasGroup
        {
            get
            {
                // Unity's overloaded != is used here because ?? would skip that comparison.
                var group = GetComponent<CanvasGroup>();
                return group != null ? group : gameObject.AddComponent<CanvasGroup>();
            }
        }

        public virtual void OnSerialize()
        {
        }

        public bool AddChild(IControl child)
        {
            // false keeps the child's local position and size; the method returns true whatever
            // the child is.
            child.gameObject.transform.SetParent(GetMountPoint().transform, false);
            return true;
        }

        public void RemoveChild(IControl child)
        {
            // A child under another parent is left where it is; a detached child moves to the
            // scene root.
            if (child.gameObject.transform.parent == GetMountPoint().transform)
                child.gameObject.transform.SetParent(null, false);
        }

        public GameObject GetMountPoint()
        {
            return gameObject;
        }
    }
}
