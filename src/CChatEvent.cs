/*
 * Defers an action by a chosen number of fixed-update steps, using this component's coroutines.
 */
using UnityEngine;
using System.Collections;
using System;

public class CChatEvent : MonoBehaviour
{
    System.Collections.IEnumerator NextFixedUpdateRun(System.Action action,int sum)
    {
        int i = 0;
        // With sum zero or less, the action runs at once inside StartCoroutine.
        while(i < sum)
        {
            yield return new WaitForFixedUpdate();
            ++i;
        }

        action();
    }

    public void StartNextFixedUpdate(System.Action action, int sum = 1)
    {
        StartCoroutine(NextFixedUpdateRun(action, sum));
    }
}
