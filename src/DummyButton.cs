/*
 * Forwards Unity's mouse callbacks for this object's collider (press, release, click-as-button,
 * drag) to the IDummyButtonDelegate component on m_delegate, passing itself as sender. A callback
 * is dropped when m_delegate is unset, when that object has no such component, or while GameState
 * reports a popup is showing.
 */
using fenrarix;
using UnityEngine;

public class DummyButton : MonoBehaviour {
	/// <summary>
	/// Looked up again on every callback, so the delegate component can be swapped at runtime.
	/// </summary>
	public GameObject m_delegate;

	public DummyButton() {
	}

	public void OnMouseDown() {
		Debug.Log ("OnMouseDown()");			
		if (this.m_delegate != null) {
			IDummyButtonDelegate clickDelegate = this.m_delegate.GetComponent<IDummyButtonDelegate>();
			if (clickDelegate != null && !GameState.GetInstance().IsShowPopup()) {
				clickDelegate.OnButtonDown(this);
			}
		}
	}

	public void OnMouseUp() {
		if (this.m_delegate != null) {
			IDummyButtonDelegate clickDelegate = this.m_delegate.GetComponent<IDummyButtonDelegate>();
			if (clickDelegate != null && !GameState.GetInstance().IsShowPopup()) {
				clickDelegate.OnButtonUp(this);
			}
		}
	}
	
	public void OnMouseUpAsButton() {
		if (this.m_delegate != null) {
			IDummyButtonDelegate clickDelegate = this.m_delegate.GetComponent<IDummyButtonDelegate>();
			if (clickDelegate != null && !GameState.GetInstance().IsShowPopup()) {
				clickDelegate.OnButtonClick(this);
			}
		}
	}
	
	public void OnMouseDrag() {
		if (this.m_delegate != null) {
			IDummyButtonDelegate clickDelegate = this.m_delegate.GetComponent<IDummyButtonDelegate>();
			if (clickDelegate != null && !GameState.GetInstance().IsShowPopup()) {
				clickDelegate.OnButtonDrag(this);
			}
		}
	}
}
