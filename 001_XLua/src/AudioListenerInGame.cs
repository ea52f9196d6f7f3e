/// <summary>The battle's audio listener (on the camera); units fade their engine sound by their distance to it.</summary>
public class AudioListenerInGame : MonoSingleton<AudioListenerInGame>
{
}
