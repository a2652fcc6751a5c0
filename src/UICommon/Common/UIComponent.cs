/*
 * Base behaviour for UI pieces that can sit in a UIList at a given index. It has a one-time
 * Initialize, empty Appear and Hide hooks, and InitializeComponent, which walks a GameObject
 * hierarchy depth-first and calls Initialize on every UIComponent on each object.
 */
using UnityEngine;

namespace UICommon.Common
{
    public class UIComponent : MonoBehaviour
    {
        //--- Properties --------------------------------------------------
        [HideInInspector()]
        public UIList BelongedList;

        [HideInInspector()]
        public int IndexInlist = 0;//索引

        protected bool IsInitialized;

        //--- Methods -----------------------------------------------------
        //初始化对象，只初始化一次
        public virtual void Initialize()
        {
            // Overrides check this flag before calling base, as UICardElement does, because the
            // base call is what sets it.
            if (IsInitialized) return;
            IsInitialized = true;
        }
        //销毁
        protected virtual void OnDestroy()
        {
            BelongedList = null;
        }
        public virtual void Appear()
        {

        }
        public virtual void Hide()
        {

        }

        public void SetBelongedList(UIList belongedListScript, int index)
        {
            BelongedList = belongedListScript;
            IndexInlist = index;
        }
        
        //初始化列表元素
        //（用递归调用来获取子元素组件，如果仅获取可以使用GetComponentsInChildren函数）
        public void InitializeComponent(GameObject root)
        {
            UIComponent[] componentArray = root.GetComponents<UIComponent>();
            if (componentArray != null && componentArray.Length > 0)
            {
                for (int i = 0; i < componentArray.Length; i++)
                    componentArray[i].Initialize();
            }

            for (int i = 0; i < root.transform.childCount; i++)
                InitializeComponent(root.transform.GetChild(i).gameObject);
        }
    }
}
