/*
 * Static names for editor manager and UI editor messages. They are mutable static fields, not
 * constants. The class shares its name with the notice Message in UICommon.Editor, and code inside
 * that namespace resolves the bare name to the editor type.
 */
namespace UICommon
{
    public class Message
    {
        public static string EditorManagerStart = "EditorManager_Start";
        public static string EditorEnterEditMode = "EditorManager_EnterEditMode";
        public static string EditorEnterPlayMode = "EditorManager_EnterPlayMode";
        public static string EditorShowUiToolBar = "EditorManager_ShowUiToolBar";
        public static string EditorHideUiToolBar = "EditorManager_CloseUiToolBar";
        public static string EditorEditManagerEnd = "EditManager_End";
        public static string EditManagerSelectUiRaycast = "EditManager_SelectUiRaycast";
        public static string UiEditorSelectGameObject = "UIEditor_SelectGameObject";
        public static string EditorSelectObject = "EditManager_SelectGameObject";
        public static string UiEditorStargeActiveOrthogonalMode = "UIEditorStarge_ActiveOrthogonalMode";
        public static string UiEditorStargeDeActiveOrthogonalMode = "UIEditorStarge_DeActiveOrthogonalMode";
    }

}
