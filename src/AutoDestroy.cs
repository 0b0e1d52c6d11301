/*
 * Destroys its game object destroyTime seconds after start, five by default.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float destroyTime = 5f;

    void Start()
    {
        Destroy(this.gameObject, destroyTime);
    }
}
