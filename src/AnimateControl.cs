/*
 * Holds an ID and an abort flag for one running tween. The tween coroutine polls this flag after
 * each frame, and DisposeFromList removes the entry from the controller's ID table.
 */
using UnityEngine;

public class AnimateControl
{

    private bool abortAnimation = false;

    private int ID =-1;


    public AnimateControl(int id)
    {
        ID = id;
        abortAnimation = false;
    }

    public int GetID()
    {
        return ID;
    }

    public bool AbortAnimation
    {
        get
        {
            return abortAnimation;
        }
    }

    public void Abort()
    {
        abortAnimation = true;
    }

    public void DisposeFromList()
    {
        Velrevia_TweenController.DisposeAnimateControl(ID);
        System.GC.Collect();
    }
}
