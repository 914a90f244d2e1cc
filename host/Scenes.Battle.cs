// The battle scene.
namespace GameHost
{
    public static partial class Scenes
    {
        static void BuildBattle()
        {
        }
    }
}
