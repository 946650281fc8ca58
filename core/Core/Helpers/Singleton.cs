namespace QuranWindows.Core.Helpers;

/// <summary>One shared instance of T, built on first use.</summary>
public static class Singleton<T> where T : new()
{
    private static T instance;

    public static T Instance => instance ??= new T();
}
