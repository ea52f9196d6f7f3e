/// <summary>
/// 销毁信息类
/// </summary>
public class UnitDestroyInfo
{
    /// <summary>
    /// 战机类型
    /// </summary>
    public SpecificType specificType;

    /// <summary>
    /// 挂载等级
    /// </summary>
    public int grade;

    /// <summary>
    /// Records the destroyed unit's specific type and its grade, as read from GetGrade.
    /// </summary>
    public UnitDestroyInfo(SpecificType specificType,int grade)
    {
        this.specificType = specificType;

        this.grade = grade;
    }
}
