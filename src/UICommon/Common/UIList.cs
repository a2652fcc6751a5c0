using System.Collections.Generic;

namespace UICommon.Common
{
    /// <summary>
    /// A list that owns the UIListElement components on its children.
    /// </summary>
    public class UIList : UIComponent
    {
        private readonly List<UIListElement> _elements = new List<UIListElement>();

        /// <summary>
        /// Hands each element on a child its list and index, then initialises it.
        /// </summary>
        public override void Initialize()
        {
            if (IsInitialized) return;
            base.Initialize();

            for (int i = 0; i < transform.childCount; i++)
            {
                var element = transform.GetChild(i).GetComponent<UIListElement>();
                if (element == null) continue;
                element.SetBelongedList(this, _elements.Count);
                _elements.Add(element);
                element.Initialize();
            }
        }

        /// <summary>
        /// Shows the element at index as selected (or not) and every other one as not.
        /// </summary>
        public void SelectElement(int index, bool selected)
        {
            for (int i = 0; i < _elements.Count; i++)
            {
                _elements[i].ChangeDisplay(i == index && selected);
            }
        }
    }

    public class UIListElement : UIComponent
    {
        /// <summary>
        /// 在列表中的索引
        /// </summary>
        public int Index => IndexInlist;

        public virtual void ChangeDisplay(bool selected)
        {
        }
    }
}
