/*
 * Shows one lotto result. The date text keeps only what comes before the first space, so a
 * date-time string shows just its date.
 */
using UnityEngine;

public class DummyLottoHistoryDateAndNumber : MonoBehaviour
{
	public tk2dTextMesh m_textDate;
	public tk2dTextMesh m_textNumber;
	
	public DummyLottoObject lottoObject
	{
		set
		{
			m_textDate.text = value.lottoDate.Split(new string[]{" "}, System.StringSplitOptions.None)[0];
			m_textNumber.text = value.lottoNumber;
		}
	}
}
