/*
 * Base behaviour that turns Unity callbacks into overridable hooks and provides change-checking
 * property setters. Awake and Initialize both reach OnAwake through one guard.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common._evbevelControl
{
    /// <summary>
    /// Awake and Start also run in the editor, not only in play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class UIMonoBehaviour : MonoBehaviour
    {
        private bool _isAwake;
        /// <summary>
        /// Awake事件绑定
        /// </summary>
        void Awake()
        {
            DoAwake();
        }

        /// <summary>
        /// Awake回调
        /// </summary>
        void DoAwake()
        {
            // OnAwake runs once per instance, whether Awake or an earlier Initialize call gets
            // here first.
            if (_isAwake) return;
            _isAwake = true;
            OnAwake();
        }

        #region 生命周期
        void Start()
        {
            OnStart();
            OnAfterStart();
        }

        /// <summary>
        /// 不依赖Awake执行，例如动态创建的控件需要立即初始化公共UI组件的使用
        /// </summary>
        public void Initialize()
        {
            DoAwake();
        }
        /// <summary>
        /// 虚拟Awake 方法
        /// </summary>
        protected virtual void OnAwake() { }

        protected virtual void OnStart()
        {

        }

        protected virtual void OnAfterStart()
        {

        }

        protected virtual void OnDestroy()
        {

        }
        #endregion

        /// <summary>
        /// 注意：Change方法不可以有三方更改参数，否则会有隐患
        /// </summary>
        protected bool SetProperty<T>(ref T currentValue, T newValue, Action<T> change = null)
        {
            // The change callback runs before the stored value is updated, so it still sees the
            // old field value.
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue)) return false;
            if (change != null)
                change(newValue);
            currentValue = newValue;

            return true;
        }

        /// <summary>
        /// Stores nothing; the callback must apply the value itself, or the change is lost.
        /// </summary>
        protected bool SetProperty<T>(T currentValue, T newValue, Action<T> change = null)
        {
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue)) return false;
            if (change != null)
                change(newValue);

            return true;
        }
    }
}
