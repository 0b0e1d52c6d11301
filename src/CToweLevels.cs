/*
 * Holds per-level tower models and matching fire points, looked up by a level that starts at 1.
 * Awake checks that both arrays exist with equal length and hides every model. Any lookup before
 * Awake, or after a failed check, returns null.
 */
using UnityEngine;

public class CToweLevels : MonoBehaviour {
    public GameObject[] towerLevelModels = null;
    public GameObject[] towerFirePos = null;

    /// <summary>
    /// Starts true, so missing arrays leave it set and both getters return null.
    /// </summary>
    private bool bInitError = true; 

	// Use this for initialization
    void Awake()
    {
        if (this.towerFirePos == null || this.towerLevelModels == null)
        {
            return;
        }
        if (this.towerFirePos.Length != this.towerLevelModels.Length)
        {
            this.bInitError = true;
            return;
        }
        this.bInitError = false;
        this.HideAllTower();
    }

    /// <param name="level">从1开始</param>
    /// <returns></returns>
    public GameObject GetTowerLevel_model(int level)
    {
        if (this.bInitError == true)
        {
            return null;
        }
        // Levels are clamped: 0 or below gives the first entry, and levels past the end give the
        // last. Example: with 3 entries, level 5 returns index 2.
        if (level <= 0)
        {
            return this.towerLevelModels[0];
        }
        if (level - 1 >= this.towerLevelModels.Length)
        {
            return this.towerLevelModels[this.towerLevelModels.Length - 1];
        }
        return this.towerLevelModels[level - 1];
    }

    /// <param name="level">从1开始</param>
    /// <returns></returns>
    public GameObject GetTowerLevel_firePos(int level)
    {
        if (this.bInitError == true)
        {
            return null;
        }
        if (level <= 0)
        {
            return this.towerFirePos[0];
        }
        if (level - 1 >= this.towerFirePos.Length)
        {
            return this.towerFirePos[this.towerFirePos.Length - 1];
        }
        return this.towerFirePos[level - 1];
    }

    public void HideAllTower()
    {
        // Null entries in the model array are skipped.
        foreach (GameObject g in this.towerLevelModels)
        {
            if (g == null)
            {
                continue;
            }
            g.SetActive(false);
        }
    }
}
