using Autofac;
using UnityEngine;
using Tomato.ResourceStore;

namespace Common._evbevelControl
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class SkinIdentifierMapping
    {
    }
}
