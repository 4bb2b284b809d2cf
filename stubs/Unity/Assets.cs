// Stand-ins for the two outside assets the game names: TextFx (animated text on TextMesh Pro) and cakeslice
// (the outline effect). Plain objects that keep what is set and record what was played.
using System.Collections.Generic;

namespace TextFx
{
    public class TextFxAnimationManager
    {
        /// <summary>The animation indexes played, in order.</summary>
        public readonly List<int> played = new List<int>();
        public void PlayAnimation(int index) => played.Add(index);
    }

    public class TextFxTextMeshProUGUI : TMPro.TextMeshProUGUI
    {
        TextFxAnimationManager manager = new TextFxAnimationManager();
        public TextFxAnimationManager AnimationManager => manager;
    }
}

namespace cakeslice
{
    /// <summary>The game imports this namespace but uses nothing in it; a namespace is there to import only while it
    /// holds a type.</summary>
    class Outline { }
}
