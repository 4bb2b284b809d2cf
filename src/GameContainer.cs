using System.Collections.Generic;

/// <summary>
/// JSON wrapper for a list of save slots, used by SaveData.
/// </summary>
[System.Serializable]
public class GameContainer
{
    public List<GameData> games = new List<GameData>();
}
