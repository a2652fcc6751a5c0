/*
 * Parameterless delegate type returning nothing, usable as a plain callback.
 */
namespace Common
{
    public delegate void DelegateVoid();
}
