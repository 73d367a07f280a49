// Stand-in for the Unity engine (UnityEngine): the asset types bundles give (blank sprites and sounds, text files).
namespace UnityEngine
{
    public sealed class Sprite : Object { }

    public sealed class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }
}
