using UnityEngine;

/// <summary>
/// The frame rate the game asks for: the menus run at 30 frames a second, battles at 60.
/// </summary>
public class FPSController : Singleton<FPSController>
{
    public const int BattleFPS = 60;

    public void SetBattleFPS()
    {
        Application.targetFrameRate = BattleFPS;
    }
}
