/*
 * Defines plain data holders that bundle several values into one object, so they can travel as the
 * single argument of a SendMessage call. Package1 carries an item id and a sprite to a new
 * pickup's Init, and PackagePickup carries the picked-up id and object to the main camera.
 */
using UnityEngine;

public class PackageItem 
{
    public int id;
    public int q;
    public Vector3 pos;
    public PackageItem(int id, int q, Vector3 pos){
        this.id = id;
        this.q = q;
        this.pos = pos;
    }
    
}
public class Package0 
{
    public int id;
    public Vector2 source;
    public bool spawnOnSource;

    public Package0(int id, Vector2 source, bool spawnOnSource){
        this.id = id;
        this.source = source;
        this.spawnOnSource = spawnOnSource;
    }
}
public class Package1 
{
    public int id;
    public Sprite sprite;
    public Package1(int id, Sprite sprite){
        this.id = id;
        this.sprite = sprite;
    }
}
public class PackageChest 
{
    public int id;
    public int q;
    public PackageChest(int id, int q){
        this.id = id;
        this.q = q;
    }
}
public class PackagePickup 
{
    public int id;
    public GameObject g;
    public PackagePickup(int id, GameObject g){
        this.id = id;
        this.g = g;
    }
}

/// <summary>
/// Groups a day experience amount with a hobby value and that hobby's experience.
/// </summary>
public class PackageEXP
{
    public int dayEXP;
    public int hobby;
    public int hobbyEXP;
    public PackageEXP(int dayEXP, int hobby, int hobbyEXP){
        this.dayEXP = dayEXP;
        this.hobby = hobby;
        this.hobbyEXP = hobbyEXP;
    }
}
