using System;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The career table ("careerTask"): the stars each stage needs, and per stage its missions with
/// their subtasks in the order they are checked.
/// </summary>
public class CareerTaskMgr : DataMgrSingleton<CareerTaskMgr>
{
    private Dictionary<int, int> stageNeedStar = new Dictionary<int, int>();
    private List<CareerTask> taskList = new List<CareerTask>();

    protected override void LoadConfig()
    {
        stageNeedStar.Clear();
        taskList.Clear();
        XDocument document = XDocument.Parse(ConfigDataHelper.ReadFileContent("careerTask"));
        foreach (XElement stage in document.Root.Elements("stage"))
        {
            stageNeedStar[int.Parse(stage.Attribute("id").Value)] = int.Parse(stage.Attribute("needStar").Value);
        }
        foreach (XElement task in document.Root.Elements("task"))
        {
            List<CareerSubtask> subtasks = new List<CareerSubtask>();
            foreach (XElement sub in task.Elements("subtask"))
            {
                CareerSubtaskType type = (CareerSubtaskType)Enum.Parse(typeof(CareerSubtaskType), sub.Attribute("type").Value);
                subtasks.Add(new CareerSubtask(type, int.Parse(sub.Attribute("arg").Value), int.Parse(sub.Attribute("gold").Value),
                    int.Parse(sub.Attribute("exp").Value), int.Parse(sub.Attribute("crystal").Value)));
            }
            int stageID = int.Parse(task.Attribute("stage").Value);
            CareerTask careerTask = new CareerTask(stageID, (GameModes)Enum.Parse(typeof(GameModes), task.Attribute("mode").Value),
                int.Parse(task.Attribute("id").Value), int.Parse(task.Attribute("needStar").Value), int.Parse(task.Attribute("difficulty").Value), subtasks);
            careerTask.TaskIdx = GetTaskListInStage(stageID).Count;
            taskList.Add(careerTask);
        }
    }

    /// <summary>
    /// Null for a mission the table does not hold.
    /// </summary>
    public CareerTask GetCareerTask(GameModes mode, int missionID)
    {
        return taskList.Find(t => t.MissionMode == mode && t.MissionID == missionID);
    }

    /// <summary>
    /// A stage the table does not hold never opens.
    /// </summary>
    public int GetStageNeedStar(int stageID)
    {
        int star;
        return stageNeedStar.TryGetValue(stageID, out star) ? star : int.MaxValue;
    }

    public List<CareerTask> GetTaskListInStage(int stageID)
    {
        return taskList.FindAll(t => t.StageID == stageID);
    }
}
