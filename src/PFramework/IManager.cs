// 用于规范管理类.管理类可以挂载自然生命周期的方法.
namespace PFramework
{
	/// <summary>
	/// The only contract here is one parameterless, void Initialize call.
	/// </summary>
	public interface IManager 
	{
        void Initialize();
    }
}
