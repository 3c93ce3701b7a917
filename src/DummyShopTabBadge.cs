/*
 * Shows at most one of three tab badges. All three are hidden first, then only the one matching
 * badgeType is activated; any other value leaves all of them hidden.
 */
using UnityEngine;

public class DummyShopTabBadge : MonoBehaviour {

	public GameObject BonusBadge;
	public GameObject NewBadge;
	public GameObject SaleBadge;

	public void onSetBadge(BadgeTypeID badgeType)
	{
		BonusBadge.SetActive(false);
		NewBadge.SetActive(false);
		SaleBadge.SetActive(false);

		if(badgeType == BadgeTypeID.BONUS_BADGE){
			BonusBadge.SetActive(true);
		} else if(badgeType == BadgeTypeID.NEW_BADGE){
			NewBadge.SetActive(true);
		} else if(badgeType == BadgeTypeID.SALE_BADGE){
			SaleBadge.SetActive(true);
		}
	}
}
