/*
 * Battle scene singleton that tracks two flags. Start clears both and waits until Level3 sets
 * LevelFullLoaded. It then lets two frames end, unloads unused assets, forces a garbage
 * collection, clears the first render camera and finally sets LevelFullReady.
 */
using System.Collections;
using MyDebug;
using UnityEngine;

public class Level4 : MonoSingleton<Level4>
{
    private bool _levelFullLoaded;
    private bool _levelFullReady;

    void Awake()
    {
        LevelManager.SetCurrentLevel(this.GetType().Name);
    }

    public bool LevelFullLoaded
    {
        get { return _levelFullLoaded; }
        set { _levelFullLoaded = value; }
    }

    public bool LevelFullReady
    {
        get { return _levelFullReady; }
        set { _levelFullReady = value; }
    }

    void Start()
    {
        LevelFullLoaded = false;//只有Level3被卸载完毕，并且释放完资源之后，LevelFullLoaded才变成可用
        LevelFullReady = false;
        StartCoroutine(WaitForLevelLoaded());
    }

    IEnumerator WaitForLevelLoaded()
    {
        while (!LevelFullLoaded)
        {
            yield return null;
        }

        // The two frame-end waits let Level3's Destroy calls take effect before assets are
        // unloaded.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        yield return Resources.UnloadUnusedAssets(); //这是存储卸载啊
        System.GC.Collect();

        MonoBehaviourSingleton<CameraManager>.inst.ClearFirstRenderCamera();
        LevelFullReady = true;
    }

    public override void Release()
    {
    }
}
