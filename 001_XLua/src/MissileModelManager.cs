/*
 * Shows one missile model at a time by matching GameObject names. SetMissileModel records the name
 * and turns on only the matching models, and the visibility setter then toggles the first model
 * with that recorded name.
 */
using UnityEngine;

public class MissileModelManager : MonoBehaviour {
    // 远程导弹模型管理类
    //当前导弹名字	
    private string currentMissileName;
    //7个导弹模型
    public GameObject[] missileModels = new GameObject[7];

    public void SetMissileModel(string missileName)
    {
        currentMissileName = missileName;
        for (int i = 0; i < missileModels.Length; i++)
        {
            // Exact name match; if no name matches, every model ends up hidden.
            if (missileModels[i].name == missileName)
            {
                missileModels[i].SetActive(true);
            }
            else
            {
                missileModels[i].SetActive(false);
            }
        }
    }

    public bool MissileModelVisible
    {
        set
        {
            for (int i = 0; i < missileModels.Length; i++)
            {
                if (missileModels[i].name == currentMissileName)
                {
                    missileModels[i].SetActive(value);
                    // Stops at the first match, so duplicate-named models are not toggled.
                    break;
                }
            }
        }
    }
}
