/*
 * Waiting panel showing the current room's settings from GameState: player count, turn time,
 * end-game mode as text and sprite, and the exchange rate. Awake blanks the texts, caches the room
 * and fills them once. setCurrentNumPlayer later refreshes only the count and reopens the panel if
 * it was hidden.
 */
using ZalsaVia.Button;
using UnityEngine;

namespace fenrarix.dummy.scene.table
{
	public class DummyDialogWaitingPlay : MonoBehaviour
	{
		private DummyRoom m_room;
		
		public tk2dTextMesh m_numPlayer;
		
		public tk2dTextMesh m_turnTime;
		
		public tk2dTextMesh m_endGamePoint;
		
		public tk2dTextMesh m_ExchangeRate;
		
		public Sprite[] spriteGameMode;
		
		public SpriteRenderer m_gameMode;
		
		void Awake()
		{
			m_numPlayer.text = string.Empty;
			
			m_turnTime.text = string.Empty;
			
			m_endGamePoint.text = string.Empty;
			
			m_ExchangeRate.text = string.Empty;
			
			// The room is read once, so later setting changes reach this panel only through
			// setCurrentNumPlayer.
			m_room = GameState.GetInstance().room;
			
			init();
		}

        public void setCurrentNumPlayer(int currentNumPlayer)
        {
            // The panel reopens before the count is written. If it had never been active,
            // activating it here runs Awake first, which sets m_room.
            if (!this.gameObject.activeSelf)
            {
                show();
            }

            m_numPlayer.text = string.Empty + currentNumPlayer + "/" + m_room.maxNumPlayer;
        }
		
		public void show()
		{
			gameObject.SetActive(true);
		}

		public void hide()
		{
			gameObject.SetActive(false);
		}
		
		private void init()
		{
			m_numPlayer.text = string.Empty + m_room.currentNumPlayer + "/" + m_room.maxNumPlayer;
			
			m_turnTime.text = string.Empty + m_room.turnTime + " วินาที";
			
			Debug.Log("--------------- " + m_room.turnTime);

			// The mode picks both the text and the sprite index 0, 1 or 2, so spriteGameMode needs
			// at least three entries. Any other mode leaves the end-point text blank and the
			// sprite unchanged.
			if (m_room.gameMode == DummyRoom.GAME_MODE_ONE_ROUND)
			{
				m_endGamePoint.text = "เกมเดียวจบ";
				
				m_gameMode.sprite = spriteGameMode[0];
			}
			else if (m_room.gameMode == DummyRoom.GAME_MODE_250P)
			{
				m_endGamePoint.text = "250P";
				
				m_gameMode.sprite = spriteGameMode[1];
			}
			else if (m_room.gameMode == DummyRoom.GAME_MODE_500P)
			{
				m_endGamePoint.text = "500P";
				
				m_gameMode.sprite = spriteGameMode[2];
			}
			
			m_ExchangeRate.text = "50P = " + m_room.exchangeRate + " ชิป";
		}
	}
}
