/*
 * Adds nothing to UIMonoBehaviour; its OnAwake only defers to the base hook.
 */
namespace Common._evbevelControl
{
    /// <summary>
    /// 2018/3/16 封装Widget
    /// </summary>
    public class UIControl : UIMonoBehaviour
    {

        #region 事件
        protected override void OnAwake()
        {
            base.OnAwake();
        }
        #endregion
    }
}
