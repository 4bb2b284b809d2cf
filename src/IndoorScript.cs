/*
 * Swaps a room's wallpaper or flooring sprite for a numbered one from Resources;
 * ChangeWallpaper(2) loads Indoor/Wallpaper/Wallpaper2.
 */
using UnityEngine;

public class IndoorScript : MonoBehaviour
{
    public SpriteRenderer wallpaper;
    public SpriteRenderer flooring;

    void ChangeWallpaper(int a) {
        wallpaper.sprite = Resources.Load<Sprite>("Indoor/" + "Wallpaper/" + "Wallpaper" + a);
    }

    void ChangeFlooring(int a) {
        flooring.sprite = Resources.Load<Sprite>("Indoor/" + "Flooring/" + "Flooring" + a);
    }
}
