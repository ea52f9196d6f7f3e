/// <summary>
/// The kind of battle. The online modes travel as their numbers in the room properties, so
/// PHOTON_VER_1V1 is 5 and PHOTON_VER_2V2 is 6. The two level races come last, with the race
/// class in BeforeGameInfo.levelRaceType.
/// </summary>
public enum GameModes
{
    TUTORIAL = 0,
    SURVIVAL = 1,
    BOSS = 2,
    CANNON_ONLY = 3,
    DUEL = 4,
    PHOTON_VER_1V1 = 5,
    PHOTON_VER_2V2 = 6,
    SCUFFLE = 7,
    LABS_NAVAL_BATTLE = 8,
    LEVEL_RACE = 9,
    LEVEL_RACE_X2 = 10
}
