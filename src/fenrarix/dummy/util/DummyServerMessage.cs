namespace fenrarix.dummy.util
{
	/// <summary>
	/// Shows a message the server sends as a hint, in the one-button alert.
	/// </summary>
	public static class DummyServerMessage
	{
		public static void CreateDummyServerMessage(string msg)
		{
			DummySimplePopUpAlert alert = new DummySimplePopUpAlert("แจ้งเตือน", msg, null);
			FENRARIXPopUpController.GetInstance().add(alert.getFENRARIXPopUp());
		}
	}
}
