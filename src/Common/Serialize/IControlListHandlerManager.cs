using Common._evbevelControl;

namespace Common.Serialize
{
    /// <summary>
    /// 控件层级列表，记录从最顶层到根节点的所有节点
    /// 处理3dp列表控件的模版解析以及列表控件模拟的时候，需要记录当前层级路径
    /// </summary>
    public interface IControlListHandlerManager
    {
        /// <summary>
        /// Stack of the controls along the current list hierarchy path; Push and Pop must stay
        /// balanced.
        /// </summary>
        void Push(IControl handler);

        IControl Pop();

        IControl Peek();

        /// <summary>
        /// 层级数量
        /// </summary>
        int Count { get; }

        /// <summary>
        /// 清除缓存的层级列表
        /// </summary>
        void Clear();
    }
}
