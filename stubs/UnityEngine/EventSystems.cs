// Stand-in for Unity's event system (UnityEngine.EventSystems): pointer handler interfaces and their event data.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }

    public class PointerEventData { }
}
