using UnityEngine;

/// <summary>Makes one kind of battle unit at the place a UnitPos gives.</summary>
public interface IUnitCreator
{
    GameObject CreateUnit(UnitPos unitPos);
}
