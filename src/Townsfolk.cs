/// <summary>
/// Townsfolk ids, the same numbers GetTownsfolkID returns. They index townsfolkLevel and the other
/// per-townsfolk arrays; 0 is no townsfolk.
/// </summary>
public enum Townsfolk
{
    Willow = 1,
    Dalton = 2,
    Dudley = 3,
    Laura = 4,
    Bubsy = 5,
    Ash = 6,
    Lilith = 7,
    Zana = 8,
    Derric = 9,
    Toby = 10,
    Mel = 11,
    Nathan = 12,
    Maximilian = 13,
    Iris = 14,
    Otto = 15
}
