/*
 * Read-only metadata describing a control entry, including a Texture2D thumbnail.
 */
using UnityEngine;

namespace Common
{
    public interface IControlInfo
    {
        string Type { get; }

        Texture2D ThumbnailTexture { get; }

        string Tooltip { get; }

        string ControlName { get; }
    }
}
