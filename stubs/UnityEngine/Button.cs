// Stand-in for Unity UI (UnityEngine.UI): Button, a click handler that invokes its onClick.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (enabled) onClick.Invoke();
        }
    }
}
