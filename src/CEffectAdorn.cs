/*
 * Guiding skill effect: DelayDestroy removes it after DelayDestroyTime seconds and releases a
 * hidden end effect into the world so that the end effect outlives it.
 */
using UnityEngine;

/// <summary>
/// 技能引导特效
/// </summary>
public class CEffectAdorn : MonoBehaviour
{
    public GameObject destroyEffect;

    public float DelayDestroyTime = 1f;


    // Use this for initialization
    void Start()
    {
        if (destroyEffect != null)
        {
            destroyEffect.SetActive(false);
        }
    }

    public void DelayDestroy()
    {
        Destroy(this.gameObject, DelayDestroyTime);

        if (destroyEffect != null)
        {
            destroyEffect.transform.parent = null;
            destroyEffect.SetActive(true);
        }
    }
}
