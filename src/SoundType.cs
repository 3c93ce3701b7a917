/// <summary>
/// Background music or a sound effect.
/// </summary>
public enum SoundType
{
	BGM,
	EFFECT
}
