/*
 * Plain data holder pairing a type string and id with an exp amount.
 */
using UnityEngine;

public class ExpCard
{
    public string type;
    public int id;
    public int exp;

    public ExpCard(string type, int id, int exp)
    {
        this.type = type;
        this.id = id;
        this.exp = exp;
    }
}
