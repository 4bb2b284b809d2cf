// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems) and TextMesh Pro (TMPro):
// plain components that keep what is set on them. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public void SetNativeSize() { }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        GameObject selected;
        public static EventSystem current =>
            Engine.AllComponents().OfType<EventSystem>().FirstOrDefault(e => e.enabled && e.gameObject.activeInHierarchy);
        public GameObject currentSelectedGameObject => selected ? selected : null;
        public void SetSelectedGameObject(GameObject g) => selected = g;
    }
}

namespace TMPro
{
    public class TMP_TextInfo
    {
        internal TMP_Text owner;
        /// <summary>Laid out from the text as set: the number of characters that show (rich-text tags left out).</summary>
        public int characterCount => owner.VisibleLength;
    }

    public class TMP_Text : UnityEngine.UI.Graphic
    {
        string value = "";
        public int maxVisibleCharacters = 99999;
        public virtual string text { get => value; set => this.value = value ?? ""; }
        public TMP_TextInfo textInfo => new TMP_TextInfo { owner = this };
        internal int VisibleLength => System.Text.RegularExpressions.Regex.Replace(value, "<[^>]*>", "").Length;
    }

    public class TextMeshProUGUI : TMP_Text { }

}
