namespace Common
{
    using UnityEngine;

    /// <summary>
    /// 设计器运行时
    /// </summary>
    public interface IRuntimeContext
    {
        /// <summary>
        /// The object being run.
        /// </summary>
        object Target { get; set; }

        /// <summary>
        /// 节点缩略图
        /// </summary>
        GameObject gameObject { get; set; }

        /// <summary>
        /// 运行
        /// </summary>
        void Run();

        /// <summary>
        /// 退出运行
        /// </summary>
        void Exit();
    }
}
