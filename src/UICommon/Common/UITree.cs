/*
 * TreeNode<T> is a generic tree node that holds a value, a name and an icon asset name. It keeps a
 * parent link that is set whenever a child is attached, and it creates its children list on the
 * first add or insert. UICardElement is a list element driven by a Button: a click selects the
 * element in its owning list, then reports the element's index to an optional action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UICommon.UI;

namespace UICommon.Common
{
    [Serializable]
    public class TreeNode<T>
    {
        public TreeNode() { }
        public TreeNode(T data)
        {
            Value = data;
        }

        public T Value { get; set; }

        public string Name { get; set; }


        public string IconAsset { get; set; }

        public TreeNode<T> Parent
        {
            get;
            private set;
        }
        public List<TreeNode<T>> Childrens
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns 0 before any child was ever added, since Childrens stays null until then.
        /// </summary>
        public int ChildrenCount { get => Childrens != null ? Childrens.Count : 0; }

        public int IndexOf(TreeNode<T> node)
        {
            // Returns -1 both when there are no children yet and when the node is not a direct
            // child.
            if (Childrens == null || !Childrens.Contains(node)) return -1;

            return Childrens.IndexOf(node);
        }
        public TreeNode<T> AddNode(TreeNode<T> node)
        {
            if (node == null) throw new ArgumentNullException("node");

            if (Childrens == null) Childrens = new List<TreeNode<T>>();

            // A node that is already a child is returned as is, and its Parent is not touched.
            if (Childrens.Contains(node)) return node;

            node.Parent = this;
            Childrens.Add(node);
            return node;
        }

        public void MoveNode(TreeNode<T> node, int newIndex)
        {
            if (node == null) throw new ArgumentNullException("node");
            if (Childrens == null || !Childrens.Contains(node)) throw new Exception("node not find");

            // newIndex must name an existing slot: with 3 children, 0 to 2. Moving the child at 0
            // to 2 in [a,b,c] removes a to give [b,c], then inserts at 2 to give [b,c,a].
            if (newIndex < 0 || newIndex > Childrens.Count - 1) throw new IndexOutOfRangeException();
            if (Childrens.IndexOf(node) == newIndex) return;
            Childrens.Remove(node);
            Childrens.Insert(newIndex, node);
        }


        public void InsertNode(TreeNode<T> node, int insertIndex)
        {
            if (node == null) throw new ArgumentNullException("node");

            if (Childrens == null) Childrens = new List<TreeNode<T>>();

            if (Childrens.Contains(node)) return;

            // This check runs after the duplicate check, so a node that is already a child returns
            // quietly even with a negative index.
            if (insertIndex < 0) throw new IndexOutOfRangeException();

            node.Parent = this;
            // An index past the end appends instead of throwing: with 2 children, index 5 puts the
            // node at position 2.
            if (insertIndex > Childrens.Count) Childrens.Add(node);
            else Childrens.Insert(insertIndex, node);
        }

        public void AddNode(List<TreeNode<T>> nodes)
        {
            if (Childrens == null) Childrens = new List<TreeNode<T>>();

            // A duplicate inside nodes is skipped after its first copy is added, because Contains
            // then finds it.
            foreach (var n in nodes)
            {
                if (Childrens.Contains(n)) continue;
                n.Parent = this;
                Childrens.Add(n);
            }
        }

        public void Remove(TreeNode<T> node)
        {
            if (Childrens == null) return;
            if (Childrens.Contains(node)) Childrens.Remove(node);
        }

        public void RemoveAll()
        {
            Childrens?.Clear();
        }

        /// <summary>
        /// Depth-first pre-order over the descendants of the tree argument, not of this node; the
        /// tree node itself is never passed to handler.
        /// </summary>
        public void Recursive(TreeNode<T> tree, Action<TreeNode<T>> handler)
        {
            if (tree?.Childrens == null || tree.Childrens.Count == 0) return;
            foreach (var node in tree.Childrens)
            {
                handler?.Invoke(node);
                Recursive(node, handler);
            }
        }

        /// <summary>
        /// Visits ancestors from the immediate parent up to the root, excluding tree itself; a null
        /// tree throws.
        /// </summary>
        public void RecursiveParent(TreeNode<T> tree, Action<TreeNode<T>> handler)
        {
            if (tree.Parent == null) return;

            handler?.Invoke(tree.Parent);
            RecursiveParent(tree.Parent, handler);
        }
    }


    public class UICardElement : UIListElement
    {
        private Button button;

        public Action<int> onClickAction;

        public override void Initialize()
        {
            // Returning early once initialized keeps a repeated call from adding a second click
            // listener.
            if (IsInitialized) return;
            base.Initialize();

            button = GetComponent<Button>();
            // Requires a Button on the same GameObject; the click first marks this element
            // selected in BelongedList, then invokes onClickAction with the same index.
            button.onClick.AddListener(() =>
            {
                this.BelongedList.SelectElement(Index, true);
                onClickAction?.Invoke(Index);
            });
        }
        public override void ChangeDisplay(bool selected)
        {
            if (selected)
            {
            }
            else
            {
            }
        }
    }
}
