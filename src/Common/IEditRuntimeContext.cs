namespace Common
{
    /// <summary>
    /// A control's runtime context while the designer is in Edit mode; the hosting program
    /// registers one per control type under the type's name.
    /// </summary>
    public interface IEditRuntimeContext : IRuntimeContext
    {
    }

    /// <summary>
    /// A control's runtime context in every other mode.
    /// </summary>
    public interface IPlayRuntimeContext : IRuntimeContext
    {
    }
}
