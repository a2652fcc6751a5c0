/*
 * Maps a component Type to its bound IEditor, and ControlEditor skips null results.
 */
using System;

namespace Common
{
    public interface IEditorManager
    {
        /// <summary>
        /// 获取绑定了component的editor
        /// </summary>
        IEditor GetEditor(Type component);
    }
}
