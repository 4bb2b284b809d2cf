/*
 * Plain data holder bundling level, remainder and cap integers, filled by its constructor.
 */
using UnityEngine;

public class HeartExpPackage
{
    public int level;
    public int remainder;
    public int cap;

    public HeartExpPackage(int level, int remainder, int cap)
    {
        this.level = level;
        this.remainder = remainder;
        this.cap = cap;
    }
}
