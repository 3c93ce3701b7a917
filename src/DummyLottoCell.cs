/*
 * Shows one lotto bet: the number as given and the chip amount formatted by the money helper.
 */
using UnityEngine;

public class DummyLottoCell : MonoBehaviour
{
	public tk2dTextMesh m_lottoNumber;
	public tk2dTextMesh m_lottoBetChip;

	public string lottoNumber 
	{
		set 
		{
			m_lottoNumber.text = value;
		}
	}

	public int lottoBetChip 
	{
		set 
		{
			m_lottoBetChip.text = fenrarix.dummy.util.DummyHelper.getTextMoney (value);
		}
	}
}
