using System;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZalsaVia.Button;
using ZalsaVia.PopUp;
using fenrarix.card;

/// <summary>
/// The start: what Unity would do. It registers the scene table, loads "LoginScene", runs the
/// frames, and takes the player's typed lines: screen, click NAME, drag NAME DX DY, type TEXT, cancel TEXT, wait SECONDS, quit.
/// </summary>
public static class Player
{
	public static void Main(string[] args)
	{
		Start();
		Console.WriteLine(Run("screen"));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.WriteLine(Run(line));
		}
	}

	public static void Start()
	{
		PlayerLoop.Reset();
		SceneTable.Register();
		SceneManager.LoadScene("LoginScene");
		Wait(1f);
	}

	/// <summary>
	/// Runs one typed line and gives back what the player would read.
	/// </summary>
	public static string Run(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string argument = space < 0 ? string.Empty : line.Substring(space + 1);
		switch (command) {
			case "screen":
				return Screen();
			case "click":
				GameObject target = Find(argument);
				if (target == null || !PlayerLoop.ClickNow(target)) {
					return "nothing to click: " + argument;
				}
				Wait(0.2f);
				return "clicked " + argument;
			case "drag":
				// NAME DX DY: pressed on it, moved by DX, DY (the scene's units) over 4 frames, released.
				string[] drag = argument.Split(' ');
				GameObject dragged = drag.Length == 3 ? Find(drag[0]) : null;
				if (dragged == null || !PlayerLoop.Drag(dragged, new Vector2(float.Parse(drag[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(drag[2], System.Globalization.CultureInfo.InvariantCulture)), 4)) {
					return "nothing to drag: " + argument;
				}
				Wait(0.2f);
				return "dragged " + argument;
			case "type":
			case "cancel":
				// Typed with the keyboard open for a frame, as the scene filters what is typed, then Done (or, to cancel, its back key).
				if (!TouchScreenKeyboard.Type(argument, false)) {
					return "no keyboard open";
				}
				Wait(0.1f);
				if (command == "cancel") {
					TouchScreenKeyboard.Cancel();
				} else {
					TouchScreenKeyboard.Type(TouchScreenKeyboard.Last.text, true);
				}
				Wait(0.1f);
				return (command == "cancel" ? "cancelled " : "typed ") + argument;
			case "wait":
				Wait(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
				return "waited " + argument;
			default:
				return "commands: screen, click NAME, drag NAME DX DY, type TEXT, cancel TEXT, wait SECONDS, quit";
		}
	}

	/// <summary>
	/// Game time runs with the frames; each frame also gives the network a moment of real time.
	/// </summary>
	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds; t += PlayerLoop.DefaultDeltaTime) {
			PlayerLoop.RunFrame(PlayerLoop.DefaultDeltaTime);
			Thread.Sleep(5);
		}
	}

	/// <summary>
	/// The active object of that name, or "ANCESTOR/NAME" for one inside an object of that name
	/// (cards are named by their place in their list); the last made wins, as the newest popup is
	/// on top.
	/// </summary>
	public static GameObject Find(string name)
	{
		string[] path = name.Split('/');
		GameObject found = null;
		foreach (GameObject go in PlayerLoop.AllGameObjects()) {
			if (go.name == path[path.Length - 1] && go.activeInHierarchy && (path.Length == 1 || Inside(go, path[0]))) {
				found = go;
			}
		}
		return found;
	}

	static bool Inside(GameObject go, string ancestor)
	{
		for (Transform t = go.transform.parent; t != null; t = t.parent) {
			if (t.name == ancestor) {
				return true;
			}
		}
		return false;
	}

	static string Screen()
	{
		StringBuilder screen = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
		foreach (GameObject go in PlayerLoop.AllGameObjects()) {
			if (!go.activeInHierarchy) {
				continue;
			}
			// GetComponents, unlike GetComponent, never gives a blank placeholder one.
			if (go.GetComponents<FENRARIXPopUp>().Length > 0) {
				screen.Append("popup: " + go.name + "\n");
			}
			foreach (tk2dTextMesh text in go.GetComponents<tk2dTextMesh>()) {
				if (text.text != string.Empty) {
					screen.Append("text " + go.name + ": " + text.text + "\n");
				}
			}
			foreach (FENRARIXCardDisplay card in go.GetComponents<FENRARIXCardDisplay>()) {
				// What the card shows: its face's sprite, or the back's.
				if (card.m_renderer != null && card.m_renderer.sprite != null) {
					screen.Append("card " + go.transform.parent.name + "/" + go.name + ": " + card.m_renderer.sprite.name + (card.bSelected ? " (selected)" : "") + "\n");
				}
			}
			if (go.GetComponents<FENRARIXButton>().Length > 0) {
				screen.Append("button: " + go.name + "\n");
			}
		}
		return screen.ToString().TrimEnd();
	}
}
