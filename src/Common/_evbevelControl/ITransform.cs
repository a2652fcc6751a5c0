/*
 * Base transform contract with three Vector3 properties, which IRectTransform extends.
 */
using UnityEngine;

namespace Common._evbevelControl
{
    public interface ITransform
    {
        Vector3 Rotation { get; set; }

        Vector3 Position { get; set; }

        Vector3 Scale { get; set; }
    }
}
