/*
 * Contract holding a settable method name string and a parameterless Fire operation.
 */
namespace Common
{
    public interface IActionTrigger
    {
        string Method { get; set; }

        void Fire();
    }
}
