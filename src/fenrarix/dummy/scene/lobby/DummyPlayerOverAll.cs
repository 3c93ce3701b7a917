/*
 * Empty class with only a default constructor; it holds no state or behavior.
 */
namespace fenrarix.dummy.scene.lobby
{
	public class DummyPlayerOverAll 
	{
		public DummyPlayerOverAll()
		{
		}
	}
}
