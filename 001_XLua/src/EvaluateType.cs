/// <summary>
/// Declares five values, from pass at 0 to specificWaveLimitTime at 4.
/// </summary>
public enum EvaluateType
{
	pass,
	playerHP,
	limitTime,
	protectedHP,
	specificWaveLimitTime
}
