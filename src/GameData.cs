using UnityEngine;

/// <summary>
/// One save slot: the whole persistent state of a game. GameScript.SaveGame writes it with
/// JsonUtility to games0.json, games1.json or games2.json, and SetData reads it back.
/// </summary>
[System.Serializable]
public class GameData
{
    public string title = string.Empty;
    public string playerName = string.Empty;
    public string townName = string.Empty;

    // Sprite sheet numbers for player/skinN, player/hairNcM and player/outfitN. The game never
    // writes them, so they keep the values the slot was created with.
    public int skin;
    public int hair;
    public int color;
    public int outfit;

    public int dew;
    public int dayEXP;
    public int daysPlayed;
    public int day;
    public int week;
    public int season;
    public int year;
    public bool complimentedToday;

    public int curHouse;
    public int curMuseumWing;
    public int curMuseumRoom;
    public Vector2 playerPos;

    public int generalShopLevel;
    public int[] generalShopItemID;

    public int[] townsfolkLevel;
    public int[] townsfolkTomorrowLevel;
    public int[] townsfolkHeartEXP;
    public int[] townsfolkHeartEXPTemp;
    public int[] hobbyEXP;
    public int[] hobbyEXPTemp;

    // SetData copies these three without a null check and a new game indexes them at once, so a
    // new slot starts with them allocated: tools 0-4, 20 cutscenes, 400 discover entries.
    public int[] toolLevel = new int[5];
    public int[] cutsceneLevel = new int[20];
    public int[] discoverLevel = new int[400];

    public int[] inventory;
    public int[] itemStand;
    public bool[] isMyItemInItemStand;
    public int[] chestRewardID;
    public int[] chestRewardQ;
    public int[] bloomLevel;

    // An empty mapString makes SetData build the starting map, so it starts as string.Empty, not
    // null.
    public string mapString = string.Empty;
    public string mapObjectString = string.Empty;
    public string indoorMapObjectString = string.Empty;
}
