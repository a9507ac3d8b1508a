using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A button that flips between two states on every click, such as a sort heading that switches
/// between ascending and descending order. onClick receives the new state.
/// </summary>
public class ToggleButton : MonoBehaviour, IPointerClickHandler
{
	[System.Serializable]
	public class ToggleButtonEvent : UnityEvent<bool> { }

	public ToggleButtonEvent onClick = new ToggleButtonEvent();

	public bool isToggled;

	public void OnPointerClick(PointerEventData eventData)
	{
		isToggled = !isToggled;
		onClick.Invoke(isToggled);
	}
}
