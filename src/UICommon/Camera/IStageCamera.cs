/*
 * Exposes a stage camera read-only, with settable callbacks for camera creation and destruction.
 */
using System;

namespace UICommon.Camera
{
    public interface IStageCamera
    {
        UnityEngine.Camera Cameara { get; }

        Action<UnityEngine.Camera> OnCreateCameraEvent { get; set; }

        Action<UnityEngine.Camera> OnDestoryCameraEvent { get; set; }
    }
}
