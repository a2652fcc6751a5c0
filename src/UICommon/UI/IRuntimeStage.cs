/*
 * Exposes the root canvas GameObject of the runtime stage read-only.
 */
using UnityEngine;

namespace UICommon.UI
{
    public interface IRuntimeStage
    {
        GameObject RootCanvas { get; }
    }
}
