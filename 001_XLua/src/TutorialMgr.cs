using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The tutorial stages the player has completed (the profile's TutorialStage record, a JSON list of
/// stage numbers) and the one being played.
/// </summary>
public class TutorialMgr
{
    private static TutorialMgr _inst;

    private readonly List<TutorialStage> completed = new List<TutorialStage>();
    private TutorialStage? working;

    public static TutorialMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new TutorialMgr();
            }
            return _inst;
        }
    }

    /// <summary>
    /// A stage has been started and is not yet recorded as completed.
    /// </summary>
    public bool IsWork
    {
        get { return working.HasValue && !IsComplete(working.Value); }
    }

    public void LoadRecordData(string json)
    {
        completed.Clear();
        List<object> stages = Json.Deserialize(json) as List<object>;
        if (stages != null)
        {
            foreach (object stage in stages)
            {
                completed.Add((TutorialStage)Convert.ToInt32(stage));
            }
        }
    }

    public bool IsComplete(TutorialStage stage)
    {
        return completed.Contains(stage);
    }

    /// <summary>
    /// Starts the tutorial battle: the battle scene in tutorial mode, through the loading scene.
    /// </summary>
    public void LearnHowToFight()
    {
        working = TutorialStage.LearnFight;
        MonoSingleton<BeforeGameInfo>.inst.GameMode = GameModes.TUTORIAL;
        VL.Utils.LoadLevel("Level4");
    }
}
