/*
 * Read-only record of a lotto number and a date string that also acts as an observable subject. It
 * keeps a list of observers and calls notify on each with itself when notifyObservers runs.
 */
using System;
using System.Collections.Generic;
using ZalsaVia.Patterns;

namespace fenrarix.dummy.scene.lotto
{
	public class DummyLottoRewardHistory : IDGTSubject
	{

		/// <summary>
		/// Both values are set only here; the private setters keep them fixed afterward.
		/// </summary>
		public DummyLottoRewardHistory (String lottoNumber, String date)
		{
			this.lottoNumber = lottoNumber;
			this.date = date;
		}

		public string lottoNumber { get; private set; }
		public string date { get; private set; }

		#region IObservable implementation
		private List<IDGTObserver> m_vObserver = new List<IDGTObserver>();
		public void addObserver (IDGTObserver o)
		{
			// Adding the same observer twice makes it notified twice; Remove drops only its first
			// occurrence.
			m_vObserver.Add(o);
		}
		public void removeObserver (IDGTObserver o)
		{
			m_vObserver.Remove(o);
		}
		public void notifyObservers ()
		{
			// If an observer adds or removes observers during this loop, the list enumerator
			// throws InvalidOperationException.
			foreach(IDGTObserver o in m_vObserver)
			{
				o.notify(this);
			}
		}
		#endregion
		
	}
}
