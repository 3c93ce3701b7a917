/*
 * Keeps lotto state in one object that survives scene loads: open or closed status, the server's
 * time offsets, the user's bets and their chip total, past results, and one pending win/lose
 * popup. initLottoTimer stores the fetch time and offsets and starts a coroutine that sets status
 * from them each second. Adding or clearing bets calls notify on each observer with null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using fenrarix.dummy.util;
using ZalsaVia.Patterns;

public class DummyLottoManager : MonoBehaviour, IDGTSubject
{
	private const int OneHour = 3600;

	private static DummyLottoManager instance;
	private DummyLottoStatus m_lottoStatus;
	/// <summary>
	/// Seconds from the fetch time to the result announcement, as given to initLottoTimer.
	/// </summary>
	private int m_lottoRewardTime;
	/// <summary>
	/// Seconds from the fetch time to buy closing, as given to initLottoTimer.
	/// </summary>
	private int m_lottoCloseTime;
	private List<DummyLottoObject> m_userBetLotto;
	private List<DummyLottoObject> m_lottoHistory;
	private int m_totalUserBetLotto;

	/// <summary>
	/// Unix timestamp taken when the offsets were set; every time-left value is measured from it.
	/// </summary>
	private int m_timeToGetLottoData;

	private DummyLottoWinLosePopup m_needShowWinLoseOnLogin;
	
	private List<IDGTObserver> m_observers = new List<IDGTObserver>();

	public DummyLottoManager ()
	{

	}

	private static DummyLottoManager GetInstance()
	{
		return instance;
	}

	public static DummyLottoManager Instance
	{
		get
		{
			return GetInstance ();
		}
	}

	public void Awake()
	{
		// A second manager destroys its own GameObject at once, so Instance keeps the first one.
		// Instance is null until that first Awake.
		if (instance)
		{
			DestroyImmediate (gameObject);
			return;
		}
		
		DontDestroyOnLoad (this);
		instance = this;
		initMember ();
	}
	
	public void initLottoTimer(int rewardTimeDiff, int closeTimeDiff)
	{
		m_timeToGetLottoData = fenrarix.dummy.util.DummyHelper.getUnixTimeStampFromCurrenTime(); 
		m_lottoRewardTime = rewardTimeDiff;
		m_lottoCloseTime = closeTimeDiff;
		coroutineTimerStart ();
	}

	public void setLottoStatus(DummyLottoStatus lottoStatus)
	{
		if (lottoStatus == DummyLottoStatus.LOTTO_SERVER_OPEN)
			coroutineTimerStart ();
		else
			coroutineTimerStop ();

		// StartCoroutine runs the timer body up to its first yield, and that sets the status. The
		// assignment here then overrides it until the next tick one second later.
		m_lottoStatus = lottoStatus;
	}

	public bool isLottoStatusOpen()
	{
		if (m_lottoStatus == DummyLottoStatus.LOTTO_SERVER_OPEN)
			return true;
		return false;
	}

	public string lottoCanBuyTimeLeft()
	{
		int unixCurrentTimeStamp = fenrarix.dummy.util.DummyHelper.getUnixTimeStampFromCurrenTime ();
		// Time left is fetch time plus offset minus now: fetched with a close offset of 5400, then
		// 600 s later, it passes 4800.
		return fenrarix.dummy.util.DummyHelper.getTimeFromTimeStamp(m_timeToGetLottoData + m_lottoCloseTime - unixCurrentTimeStamp);
	}

	public string lottoAnnouceTimeLeft()
	{
		int unixCurrentTimeStamp = fenrarix.dummy.util.DummyHelper.getUnixTimeStampFromCurrenTime ();
		return fenrarix.dummy.util.DummyHelper.getTimeFromTimeStamp(m_timeToGetLottoData + m_lottoRewardTime - unixCurrentTimeStamp);
	}

	public void addUserBetLotto(DummyLottoObject lottoObject)
	{
		// A number can hold one bet only. A new bet on the same number replaces the old one, and
		// the old chips come off the total first.
		checkAlreadyHaveBetNumberIsHaveThenRemove (lottoObject.lottoNumber);
		m_totalUserBetLotto += lottoObject.lottoBetChip;
		m_userBetLotto.Add (lottoObject);
		notifyObservers ();
	}

	public List<DummyLottoObject> getUserBetLotto()
	{
		return m_userBetLotto;
	}

	public void clearUserBetLotto()
	{
		m_totalUserBetLotto = 0;
		m_userBetLotto.Clear ();
		notifyObservers ();
	}

	public void addLottoHistory(DummyLottoObject lottoObject)
	{
		m_lottoHistory.Add(lottoObject);
	}

	public void insertTodayLottoHistory(DummyLottoObject lottoObject)
	{
		// Inserting at the front and dropping the last entry keeps the history length unchanged.
		// On an empty list the new entry is the one removed.
		m_lottoHistory.Insert(0, lottoObject);
		removeLastLottoHistory ();
	}

	public void removeLastLottoHistory()
	{
		// On an empty list this throws ArgumentOutOfRangeException.
		m_lottoHistory.RemoveAt(m_lottoHistory.Count - 1);
	}
	
	public List<DummyLottoObject> getLottoHistory()
	{
		return m_lottoHistory;
	}

	public int totalUserBetLotto
	{
		get
		{
			return m_totalUserBetLotto;
		}
	}

	public void initShowWinLoseOnLogin(DummyLottoWinLosePopup popup)
	{
		m_needShowWinLoseOnLogin = popup;
	}

	public void needShowWinLoseOnLogin()
	{
		if (m_needShowWinLoseOnLogin != null)
		{
			// The stored popup is shown once and then forgotten, so later calls do nothing.
			FENRARIXPopUpController.GetInstance().add(m_needShowWinLoseOnLogin);
			m_needShowWinLoseOnLogin = null;
		}
	}

	private void initMember()
	{
		m_userBetLotto = new List<DummyLottoObject> ();
		m_lottoHistory = new List<DummyLottoObject> ();
		m_totalUserBetLotto = 0;
	}

	private void checkAlreadyHaveBetNumberIsHaveThenRemove(string betNumber)
	{
		foreach (DummyLottoObject lottoObject in m_userBetLotto)
		{
			if (lottoObject.lottoNumber == betNumber)
			{
				m_totalUserBetLotto -= lottoObject.lottoBetChip;
				m_userBetLotto.Remove(lottoObject);
				// Removing inside foreach is followed at once by break, since continuing over the
				// changed list would throw.
				break;
			}
		}
	}
	
	private void coroutineTimerStart()
	{
		coroutineTimerStop ();
		StartCoroutine ("lottoTimerStart");
	}

	private void coroutineTimerStop()
	{
		// Stopped by its string name, which must match the name used by StartCoroutine.
		StopCoroutine("lottoTimerStart");
	}

	private IEnumerator lottoTimerStart()
	{
		while (true)
		{
			int unixCurrentTimeStamp = fenrarix.dummy.util.DummyHelper.getUnixTimeStampFromCurrenTime();
			int timeAnnouceLotto = m_timeToGetLottoData + m_lottoRewardTime - unixCurrentTimeStamp;
			
			// Buying closes during the last hour before results: with 7200 s left at fetch, status
			// turns closed 3601 s later, when 3599 s remain.
			if(timeAnnouceLotto < OneHour)
			{
				m_lottoStatus = DummyLottoStatus.LOTTO_SERVER_CLOSE;
			}
			else
			{
				m_lottoStatus = DummyLottoStatus.LOTTO_SERVER_OPEN;
			}
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	public void addObserver(IDGTObserver o)
	{
		m_observers.Add(o);
	}
	 
	public void removeObserver(IDGTObserver o)
	{
		m_observers.Remove(o);
	}
	
	public void notifyObservers()
	{
		foreach (IDGTObserver o in m_observers)
			o.notify(null);
	}
}
