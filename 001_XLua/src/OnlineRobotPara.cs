using System.Collections.Generic;

/// <summary>
/// One PvP area (a band of VS points): which areas it is matched with, and how the robots that
/// fill its rooms are made: their planes with weights, weapon levels, experience and medals.
/// </summary>
public class OnlineRobotPara
{
    public int area;
    public int lowArea;
    public int highArea;
    public List<string> planeList = new List<string>();
    public List<int> probList = new List<int>();
    public int lowCannon;
    public int highCannon;
    public int lowMissile;
    public int highMissile;
    public int lowExp;
    public int highExp;
    /// <summary>The VS points of the area; robots get medals in this range.</summary>
    public int lowRobotMedal;
    public int highRobotMedal;
    public int robotGrade;
}
