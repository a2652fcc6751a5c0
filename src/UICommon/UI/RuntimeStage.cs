/*
 * Finds the root canvas for runtime UI, searching again on each access. An object named
 * UIRuntimeStage wins. Otherwise the first top-level screen-space canvas on the UI layer is taken.
 * If neither exists, a new UIRuntimeStage object with a Canvas is created, and later accesses find
 * it by name.
 */
using Autofac;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace UICommon.UI
{
    [Register(Singleton = true)]
    internal class RuntimeStage : IRuntimeStage
    {
        public GameObject RootCanvas
        {
            get
            {
                GameObject rootCanvas = GameObject.Find("UIRuntimeStage");
                if (null != rootCanvas) return rootCanvas;

                Canvas[] canvasArray = UnityEngine.Object.FindObjectsOfType<Canvas>();
                foreach (Canvas canvasItem in canvasArray)
                {
                    // Main Canvas has no Parent!
                    if (canvasItem.transform.parent != null) continue;
                    // Canvases on any layer other than the one named "UI" are skipped.
                    if (canvasItem.gameObject.layer != LayerMask.NameToLayer("UI"))
                        continue;
                    if (canvasItem.renderMode != RenderMode.ScreenSpaceCamera && canvasItem.renderMode != RenderMode.ScreenSpaceOverlay) continue;

                    return canvasItem.gameObject;
                }
                // Given the searched name, so the next access returns it at the first step.
                rootCanvas = new GameObject("UIRuntimeStage") { layer = LayerMask.NameToLayer("UI") };
                rootCanvas.AddComponent<Canvas>();
                return rootCanvas;
            }
        }
    }
}
