namespace fenrarix {
	/// <summary>
	/// Receives the mouse events of a DummyButton.
	/// </summary>
	public interface IDummyButtonDelegate {
		void OnButtonDown (DummyButton button);
		void OnButtonUp (DummyButton button);
		void OnButtonClick (DummyButton button);
		void OnButtonDrag (DummyButton button);
	}
}
