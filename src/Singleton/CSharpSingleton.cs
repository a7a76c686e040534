// Base of the game's plain C# managers: one instance of T, made the first time Instance is read.
namespace Singleton
{
    public class CSharpSingleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance => _instance ?? (_instance = new T());
    }
}
