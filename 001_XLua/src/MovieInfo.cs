using UnityEngine;
using MyGameDefine;

/// <summary>
/// A serializable pair of a parent transform and a MovieType, so it can be set in Unity's
/// inspector.
/// </summary>
[System.Serializable]
public class MovieInfo
{
    public Transform parentTrans;//被附着的父节点
    public MovieType movieType;//摄影机运动方式
    public MovieInfo(Transform parentTrans,MovieType movieType)
    {
        this.parentTrans = parentTrans;
        this.movieType = movieType;
    }
}
