/*
 * Runs an action once after a delay, using a coroutine on a singleton component that is created
 * the first time it is needed. Callers that have no MonoBehaviour of their own can still schedule
 * delayed calls through Instance.WaitAndCall.
 */
using UnityEngine;
using System.Collections;
using System;

public class VelreviaMethodInvoker : MonoBehaviour {

    static VelreviaMethodInvoker instance;

    public static VelreviaMethodInvoker Instance
    {
        get
        {
            if (instance ==null)
            {
                GameObject _obj = new GameObject("Velrevia_MethodInvoker [Don't Edit or Destroy]");
                instance = _obj.AddComponent<VelreviaMethodInvoker>();
            }

            return instance;
        }
    }

    /// <summary>
    /// A zero or negative delay only logs an error and the action is never run.
    /// </summary>
    public void WaitAndCall(float delay, Action action)
    {
        if (delay <=0)
        {
            Debug.LogError("VelreviaMethodInvoker : Delay must be Greater than zero.");
            return;
        }

        StartCoroutine(ActualWaitAndCall(delay, action));
    }

    IEnumerator ActualWaitAndCall(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        // A null action still waits out the full delay, then does nothing.
        if (action != null)
        {
            action();
        }
    }
}
