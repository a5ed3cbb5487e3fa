// The menu screens' scenes.
public static partial class Scenes
{
    static partial void RegisterMenus()
    {
    }
}
