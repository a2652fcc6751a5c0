/*
 * Exposes the scene camera as a read-write property, plus an event whose subscribers are handed a
 * Camera instance.
 */
using System;

using Common._evbevelControl;

using UICommon.Camera;

using UnityEngine;

namespace Common.Common
{
    /// <summary>
    /// 在某些操作里，需要设置场景Camera,如摄像机裁切
    /// </summary>
    public interface ICameraManager
    {
        /// <summary>
        /// 获取当前场景摄像机
        /// </summary>
        Camera Camera { get; set; }

        event System.Action<Camera> OnCameraChangeEvent;
    }
}
