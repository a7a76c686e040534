// 定义了页面的排列等级

namespace PFramework.Page
{
    /// <summary>
    /// Layers number 0 to 5 in declaration order, from Default to Hidden.
    /// </summary>
    public enum E_PageLayer
    {
        Default,
        Window,
        Common,
        Popup,
        Top,
        Hidden
    }
}
