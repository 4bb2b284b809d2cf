/*
 * Stores a build option's id, name, cost array and object flag; the constructor keeps the caller's
 * cost array rather than copying it.
 */
using UnityEngine;

public class BuildOption
{
    int id;
    string name;
    bool hasObject;
    int[] cost = new int[6];

    public BuildOption(int id, string name, int[] cost, bool hasObject)
    {
        this.id = id;
        this.name = name;
        this.cost = cost;
        this.hasObject = hasObject;
    }
}
