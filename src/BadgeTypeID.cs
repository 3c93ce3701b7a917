/// <summary>
/// The badge a shop tab or item shows.
/// </summary>
public enum BadgeTypeID
{
	NO_BADGE,
	NEW_BADGE,
	SALE_BADGE,
	BONUS_BADGE
}
