/// <summary>
/// Log levels that rise with the amount of output, so they can be compared with &gt;=.
/// </summary>
public enum PhotonLogLevel
{
	ErrorsOnly,
	Informational,
	Full
}
