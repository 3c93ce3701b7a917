/*
 * Exposes two inspector-assigned public arrays, turn-time filter values and their buttons, with no
 * behavior of its own.
 */
using UnityEngine;
using ZalsaVia.Button;

public class DummyLobbyTurnTime : MonoBehaviour 
{
	public int[] m_listFilterTurnTime;
	public FENRARIXButton[] m_listFilterTurnTimeButton;

	public DummyLobbyTurnTime()
	{
	}
}
