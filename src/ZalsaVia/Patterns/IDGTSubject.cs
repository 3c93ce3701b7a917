namespace ZalsaVia.Patterns{
	/// <summary>
	/// Subject of the observer pattern: keeps its observers and notifies them of a change.
	/// </summary>
	public interface IDGTSubject {
		void addObserver (IDGTObserver o);
		void removeObserver (IDGTObserver o);
		void notifyObservers ();
	}
}
