/*
 * Keeps its object only on the maps listed in mapids and activates its children. Awake destroys
 * the object unless the current map ID matches a nonzero entry, dividing the ID by 10000 first on
 * public-FB maps. Unless bNoCheckObjects is set, Start then runs a coroutine that activates every
 * child and grandchild, one child group per frame.
 */
using UnityEngine;
using System.Collections;

//差异保存器
public class SceneDiffer : MonoBehaviour
{
    private void Awake()
    {
        bool bDestroy = true;
        int iMapID = GameMap.GetMapID();
        if (GameMap.IsInMapByID_publicFB(iMapID))
        {
            // Example: map 120003 becomes 12, so such maps are listed by that reduced ID.
            iMapID /= 10000;
        }

        if (mapids != null)
        {
            foreach (int id in mapids)
            {
                // Zero entries never match, so a 0 in mapids selects no map.
                if (id != 0 && id == iMapID)
                {
                    bDestroy = false;
                    break;
                }
            }
        }

        if (bDestroy)
        {
            // Destroying during Awake keeps Start and its coroutine from ever running on unlisted
            // maps.
            DestroyImmediate(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        if (bNoCheckObjects) return;
        StartCoroutine(LoadObject());
    }

    IEnumerator LoadObject()
    {
        foreach (Transform objParent in transform)
        {
            if (objParent == null) continue;
            if (!objParent.gameObject.activeSelf)
            {
                objParent.gameObject.SetActive(true);
            }
            foreach (Transform obj in objParent)
            {
                if (obj == null) continue;
                if (!obj.gameObject.activeSelf)
                {
                    obj.gameObject.SetActive(true);
                }
            }
            // Yields after each top-level child so activation is spread over several frames.
            yield return 0;
        }
        yield return 0;
    }

    public int[] mapids;
    public bool bNoCheckObjects;
}
