using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

// Raises onClick on a pointer click, for objects that are not Buttons.
public class OnClick : MonoBehaviour, IPointerClickHandler {
	public UnityEvent onClick = new UnityEvent();

	public void OnPointerClick(PointerEventData eventData) {
		onClick.Invoke();
	}
}
