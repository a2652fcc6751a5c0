/*
 * Declares an empty class with no fields or methods.
 */
using Autofac;
using UnityEngine;

namespace Common._evbevelControl
{
    public class SkinIdentifierMapping
    {
    }
}
