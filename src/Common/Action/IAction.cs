/*
 * Contract for an action that is invoked with a single Lua string.
 */
namespace Common.Action
{
    public interface IAction
    {
        void Call(string luaString);
    }
}
