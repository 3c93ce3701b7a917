namespace ZalsaVia.Patterns{
	/// <summary>
	/// Observer of the observer pattern: told by its subject that the subject changed.
	/// </summary>
	public interface IDGTObserver {
		void notify (IDGTSubject o);
	}
}
