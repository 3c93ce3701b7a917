/*
 * Shows the end-of-round result panel for a fixed 15 seconds, then closes itself. All slots are
 * hidden first, then each player is shown in the slot at sitIndex - 1. Raycasts go to this panel
 * only while it is open; the auto-close restores raycasts, runs the caller's callback once and
 * destroys the panel.
 */
using System.Collections;
using fenrarix.card;
using UnityEngine;
using System.Collections.Generic;

namespace fenrarix.dummy.scene.table
{
    public class DummyDialogScoreResultEndRound : MonoBehaviour
    {
        /// <summary>
        /// Seconds before the auto-close, also used as the starting m_runTime.
        /// </summary>
        private const int SHOW_SCORE_TIME = 15;

        public List<DummyDialogScoreResultEndRoundPlayerSlot> m_dialogScoreResultPlayerSlots;

        public Sprite[] m_listGuestProfilePic;

        private GameObject m_pkDialogScoreResultl;
        private Callback m_didAutoCloseCallback;
        private int m_runTime;
        private int m_round;

        public delegate void Callback();

        public void showWithPlayerArray(int round, List<DummyPlayer> playerArray, Callback didAutoCloseCallback)
        {
            m_didAutoCloseCallback = didAutoCloseCallback;

            m_runTime = SHOW_SCORE_TIME;
            updateTextRunTime();

            m_round = round;
            updateTextRound();


            // disable raycast everything
            FENRARIXRaycastController.DisableRaycastAllObjectExcept(gameObject);

            foreach (DummyDialogScoreResultEndRoundPlayerSlot playerSlot in m_dialogScoreResultPlayerSlots)
            {
                playerSlot.hide();
            }


            foreach (DummyPlayer currentPlayer in playerArray)
            {
                // sitIndex is 1-based: seat 1 uses slot 0, so sitIndex must lie between 1 and the
                // slot count.
                m_dialogScoreResultPlayerSlots[currentPlayer.sitIndex - 1].show();
                m_dialogScoreResultPlayerSlots[currentPlayer.sitIndex - 1].setupDataDisplay(currentPlayer, m_listGuestProfilePic);
            }

            startAutoClosedTimer();
        }

        private void startAutoClosedTimer()
        {
            StartCoroutine(onAutoClosedTimer());
        }

        /// <summary>
        /// WaitForSeconds takes the int 15 as a float number of seconds.
        /// </summary>
        private IEnumerator onAutoClosedTimer(){
            yield return new WaitForSeconds(SHOW_SCORE_TIME);
            autoClose();
        }

        private void updateTextRunTime()
        {
        }

        private void updateTextRound()
        {
        }

        /// <summary>
        /// The callback is cleared after use, so it cannot run a second time.
        /// </summary>
        private void autoClose()
        {
            FENRARIXRaycastController.EnableRaycastAllObject();

            if (m_didAutoCloseCallback != null)
            {
                m_didAutoCloseCallback();
                m_didAutoCloseCallback = null;
            }

            Destroy(gameObject);
        }

        private void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
