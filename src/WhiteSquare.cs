/*
 * Marks a sprite by turning its renderer a translucent red when a trigger contact begins; nothing
 * here changes it back.
 */
using UnityEngine;
using TMPro;
public class WhiteSquare : MonoBehaviour
{
    public SpriteRenderer r;
    private Color colorWhite = new Color(1, 1, 1, 128f/255f);
    private Color colorGreen = new Color(0, 255f/255f, 107f/255f, 128f/255f);
    private Color colorRed = new Color(255f/255f, 35f/255f, 117f/255f, 162f/255f);

    void Start()
    {
    }
    private void OnTriggerEnter() {
        r.color = colorRed;
    }
}
