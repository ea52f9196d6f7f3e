/*
 * Loads robot names from the "antiWarshipRobotName" config table and hands out random ones. It
 * remembers the indices of the last eight picks so that each new pick tries to avoid them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AntiWarshipDataMgr : DataMgrSingleton<AntiWarshipDataMgr>
{
    private const int CACHE_NAME_CNT = 8; //8个缓存

    private List<string> robotName = new List<string>();
    private List<int> cacheNameList = new List<int>();

    protected override void LoadConfig()
    {
        LoadRobotName();
    }

    private void LoadRobotName()
    {
        robotName.Clear();

        string nameContents = ConfigDataHelper.ReadFileContent("antiWarshipRobotName");

        var table = CSVParse.SplitCsvGrid(nameContents);

        foreach (var cell in table)
        {
            if (!string.IsNullOrEmpty(cell))
            {
                robotName.Add(cell);
            }
        }
    }

    public string GetRandomRobotName()
    {
        //这里为了让kv的机器人名能更分散，各客户端使用独立的机器人缓存池来使未来强制名字冲刷影响更小。
        if (cacheNameList.Count > CACHE_NAME_CNT) //需要把多余的删去
        {
            // Drops the oldest indices from the front so that only the latest eight remain. The
            // list grows to nine after each Add below and is cut back on the next call.
            cacheNameList.RemoveRange(0, cacheNameList.Count - CACHE_NAME_CNT);
        }

        int index = 0;
        for (int i = 0; i < CACHE_NAME_CNT; i++) //最多尝试8次
        {
            index = UnityEngine.Random.Range(0, robotName.Count);
            // If all eight draws hit cached indices, the last draw is used anyway, so a repeat can
            // happen.
            if (!cacheNameList.Contains(index)) //不重复
                break;
        }

        cacheNameList.Add(index);
        return robotName[index];
    }
}
