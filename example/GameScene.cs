// The game scene (build index 1), built as the start's part of the engine. See Scenes.cs.
public static partial class Scenes
{
    static void BuildGame()
    {
        throw new System.NotSupportedException("the game scene is not built yet");
    }
}
