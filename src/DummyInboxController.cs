/*
 * Holds the inbox list, a new-message count and a list of observers in one object made at type
 * initialization. GetInstance and Instance return that same object. Replacing the list or removing
 * a message calls notify on each observer with this controller. Changing numNewInboxs notifies no
 * one.
 */
using System.Collections.Generic;

public class DummyInboxController : ZalsaVia.Patterns.IDGTSubject
{
	private static readonly DummyInboxController _Instance = new DummyInboxController();
	
	private int m_numNewInbox = 0;
	private List<DummyInbox> m_dummyInboxs = new List<DummyInbox>();
	private List<ZalsaVia.Patterns.IDGTObserver> m_observers = new List<ZalsaVia.Patterns.IDGTObserver>();
	
	public static DummyInboxController GetInstance()
	{
		return _Instance;
	}
	
	public static DummyInboxController Instance
	{
		get
		{
			return _Instance;
		}
	}
	
	public List<DummyInbox> dummyInboxs
	{
		get
		{
			return m_dummyInboxs;
		}
		
		set
		{
			m_dummyInboxs = value;
			// Observers are told after the list is replaced, so they read the new list.
			notifyObservers();
		}
	}
	
	public int numNewInboxs
	{
		get
		{
			return m_numNewInbox;
		}
		
		set
		{
			m_numNewInbox = value;
		}
	}
	
	public void removeInbox(DummyInbox inbox)
	{
		// Remove matches by reference, and observers are notified even when the message was not in
		// the list.
		m_dummyInboxs.Remove(inbox);
		notifyObservers();
	}
	
	public void addObserver(ZalsaVia.Patterns.IDGTObserver o)
	{
		m_observers.Add(o);
	}
	 
	public void removeObserver(ZalsaVia.Patterns.IDGTObserver o)
	{
		m_observers.Remove(o);
	}
	
	public void notifyObservers()  
	{
		foreach (ZalsaVia.Patterns.IDGTObserver o in m_observers)
			o.notify(this);
	}
}
