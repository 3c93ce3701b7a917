/*
 * While lotto is not open, each frame shows the time left until results are announced. While open,
 * the text is left as it is.
 */
using UnityEngine;

public class DummyLottoEndBetController : MonoBehaviour
{
	public tk2dTextMesh m_annouceTimeLeft;
	
	private void Update ()
	{
		setAnnouceLottoTimeLeftToTextMesh ();
	}
	
	private void setAnnouceLottoTimeLeftToTextMesh()
	{
		if (!DummyLottoManager.Instance.isLottoStatusOpen ())
		{
			m_annouceTimeLeft.text = DummyLottoManager.Instance.lottoAnnouceTimeLeft ();
		}
	}
}
