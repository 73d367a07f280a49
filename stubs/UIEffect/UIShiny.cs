// Stand-in for UIEffect (Coffee.UIExtensions): UIShiny, a shine effect that draws nothing here.
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class UIShiny : MonoBehaviour
    {
        public void Play() { }
    }
}
