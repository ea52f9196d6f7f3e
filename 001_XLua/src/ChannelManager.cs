/// <summary>
/// The distribution channel of this build, sent with the login: the store platform it was built for.
/// </summary>
public class ChannelManager : MonoBehaviourSingleton<ChannelManager>
{
    public string GetChannelId()
    {
        return MonoSingleton<GameConfigManager>.inst.Config.currentPlatform.ToString();
    }
}
