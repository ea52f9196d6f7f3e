/// <summary>
/// Declares three values, Chat, Versus and PhotonSetting, numbered from zero by default.
/// </summary>
public enum ActivityTab
{
	Chat,
	Versus,
	PhotonSetting
}
