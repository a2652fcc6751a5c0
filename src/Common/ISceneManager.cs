/*
 * Scene graph service contract: it creates nodes from a build parameter string, finds nodes by
 * GUID, reorders, reparents and removes GameObjects, and reports deletions and hierarchy changes
 * through events typed by the delegates declared here.
 */
namespace Common
{
    using System;

    using global::Common.Serialize;

    using UICommon._evbevelControl;

    using UnityEngine;

    // ReSharper disable once InconsistentNaming
    public delegate void SceneNodeDeletedEventHandle(string guid);

    public delegate void GameObjectOrderChangedEventHandle(GameObject go, int index);

    /// <summary>
    /// Takes the child first and then the parent, the reverse of the order that SetHierarchy and
    /// HierarchyChanged use.
    /// </summary>
    public delegate void HierarchyChangedEventHandle(GameObject child, GameObject parent);

    public interface ISceneManager
    {
        /// <summary>
        /// Returns a string right away and also hands a GameObject and a string to the callback, so
        /// creation may finish after the call returns.
        /// </summary>
        string CreateSceneNode(string  buildParam, System.Action<GameObject, string> createFinished);

        GameObject FindSceneNode(GameObject parent, string childGuid);

        string GetGuid(GameObject gameObject);

        void SetGameObjectOrder(GameObject go, int index);

        Camera FindCamera(string guid);

        void RemoveSceneNode(GameObject gameObject);

        bool IsBelongToNested3dp(GameObject gameObject);

        /// <summary>
        /// worldPositionStays defaults to true, the same default that Unity's Transform.SetParent
        /// uses.
        /// </summary>
        void SetHierarchy(GameObject parent, GameObject child, bool worldPositionStays = true);

        void HierarchyChanged(GameObject parent, GameObject child);

        event SceneNodeDeletedEventHandle SceneNodeDeleteEvent;

        event HierarchyChangedEventHandle HierarchyChangedEvent;

        Camera EditorCamera { get; set; }

    }
}
