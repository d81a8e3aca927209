/*
 * Tweens a Transform's local position, world position or local scale along per-axis curves inside
 * a coroutine, run on a singleton that is created the first time it is needed. A static
 * ID-to-AnimateControl table lets a running tween be aborted. A caller registers an AnimateControl
 * under an ID, then starts Animate with that same ID. After every frame the coroutine looks up
 * that ID and stops if Abort was called. Each step places the Transform at From plus the full
 * From-to-Target distance, scaled by the curve value and a per-axis deviation factor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Velrevia_TweenController : MonoBehaviour {

    /// <summary>
    /// Static table shared by every caller; its keys are the IDs handed out by the Animate
    /// extension method.
    /// </summary>
    private static Dictionary<int , AnimateControl> lst_AnimateControls = new Dictionary<int, AnimateControl>();

    public static void AddAnimateControl(AnimateControl animCntrl)
    {
        // Dictionary.Add throws ArgumentException if the ID is already registered, so IDs must be
        // unique among the controls still in the table.
        lst_AnimateControls.Add(animCntrl.GetID(), animCntrl);
    }

    public static AnimateControl GetAnimateControlFromID(int animateID)
    {
        AnimateControl animateControl;

        // On an unknown ID this logs an error and returns null, the default value left by
        // TryGetValue.
        if (!lst_AnimateControls.TryGetValue(animateID, out animateControl))
        {
            Debug.LogError("AnimateControl of ID: " + animateID + " is either not created or is destroyed.");
            return animateControl;
        }

        return animateControl;
    }

    public static void DisposeAnimateControl(int animateID)
    {
        // Removing an ID that is not in the table does nothing.
        lst_AnimateControls.Remove(animateID);
    }

    private static Velrevia_TweenController instance;


    public static Velrevia_TweenController Instance
    {
        get 
        {
            // Unity's overloaded null check also treats a destroyed controller as null, so a new
            // host object is created once the old one is gone, for example after a scene load.
            if (instance == null)
            {
                GameObject _velreviaTweenController = new GameObject("Velrevia_TweenController_[DontEditOrDestroy]");
                instance = _velreviaTweenController.AddComponent<Velrevia_TweenController>();
            }

            return instance;
        }
    }

    /// <summary>
    /// The ID must already be registered with AddAnimateControl, because the coroutine looks it up
    /// after its first frame.
    /// </summary>
    public void Animate(Velrevia_TweenConstants.Mode mode, Transform trans, Vector3 Target, float TimeLength
        , float startDelay, bool doRepeat, AnimationCurveXYZ PathOfAnimation, Vector3 CurveDeviation, Action callBack, int ID)
    {
        StartCoroutine(Loop_Animate(mode, trans, Target, TimeLength, startDelay, doRepeat, PathOfAnimation, CurveDeviation, callBack, ID));
    }


    IEnumerator Loop_Animate(Velrevia_TweenConstants.Mode mode, Transform trans, Vector3 Target, float TimeLength, float startDelay, bool doRepeat, AnimationCurveXYZ PathOfAnimation, Vector3 CurveDeviation, Action callBack, int ID)
    {
        // With a zero delay there is no wait, and StartCoroutine runs the first step in the same
        // frame as the call.
        if (startDelay != 0)
        {
            yield return new WaitForSeconds(startDelay);
        }

        // From is read after the delay, so any movement made during the delay becomes the tween's
        // start point.
        Vector3 From = Vector3.zero;


        if(mode == Velrevia_TweenConstants.Mode.LocalPosition)
        {
            From = trans.localPosition;
        }
        else if (mode == Velrevia_TweenConstants.Mode.GlobalPosition)
        {
            From = trans.position;
        }
        else if (mode == Velrevia_TweenConstants.Mode.LocalScale)
        {
            From = trans.localScale;
        }


        float speedX = 0;
        float speedY = 0;
        float speedZ = 0;

        // This is the change per second, and multiplying it by TimeLength below gives back the
        // full distance. For example, with From.x 2, target 6 and length 2, speedX is 2 and the
        // offset is 4 times the curve value.
        speedX = ((Target.x - From.x) / TimeLength);
        speedY = ((Target.y - From.y) / TimeLength);
        speedZ = ((Target.z - From.z) / TimeLength);

        float timeAnimationStarted = Time.time;
        float timeElasped = 0;
        // A zero TimeLength divides by zero here and in the speeds above, so callers must pass a
        // positive length.
        float inverseTimeLength = 1.0f / TimeLength;

        // Ping-pong phase: 0 plays from From toward Target, and 1 plays back toward From.
        int repeatCounter = 0;

        while (true)
        {
            timeElasped = (Time.time - timeAnimationStarted);

            float newX = 0, newY = 0, newZ = 0;

            if (repeatCounter == 0)
            {
                // Normalized time t is elapsed time over TimeLength. For example, with From.x 2,
                // Target.x 6, deviation 1 and a linear curve, t = 0.5 gives 2 + 4 * 0.5 = 4.
                newX = From.x + ((TimeLength * speedX) * PathOfAnimation.CurveX.Evaluate((timeElasped) * inverseTimeLength) * CurveDeviation.x);
                newY = From.y + ((TimeLength * speedY) * PathOfAnimation.CurveY.Evaluate((timeElasped) * inverseTimeLength) * CurveDeviation.y);
                newZ = From.z + ((TimeLength * speedZ) * PathOfAnimation.CurveZ.Evaluate((timeElasped) * inverseTimeLength) * CurveDeviation.z);
            }
            else
            {
                // The return phase reads the curve backwards at 1 - t, so with the default
                // straight curve the value moves from Target back to From.
                newX = From.x + ((TimeLength * speedX) * PathOfAnimation.CurveX.Evaluate(1 - ((timeElasped) * inverseTimeLength)) * CurveDeviation.x);
                newY = From.y + ((TimeLength * speedY) * PathOfAnimation.CurveY.Evaluate(1 - ((timeElasped) * inverseTimeLength)) * CurveDeviation.y);
                newZ = From.z + ((TimeLength * speedZ) * PathOfAnimation.CurveZ.Evaluate(1 - ((timeElasped) * inverseTimeLength)) * CurveDeviation.z);
            }



            // Without repeat, the loop breaks before this frame's value is written, and the snap
            // to Target after the loop takes its place.
            if (timeElasped >= TimeLength)
            {
                if (doRepeat)
                {

                    // At the end of a phase the Transform snaps to that phase's endpoint: Target
                    // after the forward phase, From after the return phase.
                    if (repeatCounter == 0)
                    {
                        if (mode == Velrevia_TweenConstants.Mode.LocalPosition)
                        {
                            trans.localPosition = Target;
                        }
                        else if (mode == Velrevia_TweenConstants.Mode.GlobalPosition)
                        {
                            trans.position = Target;
                        }
                        else if (mode == Velrevia_TweenConstants.Mode.LocalScale)
                        {
                            trans.localScale = Target;
                        }
                    }
                    else
                    {
                        if (mode == Velrevia_TweenConstants.Mode.LocalPosition)
                        {
                            trans.localPosition = From;
                        }
                        else if (mode == Velrevia_TweenConstants.Mode.GlobalPosition)
                        {
                            trans.position = From;
                        }
                        else if (mode == Velrevia_TweenConstants.Mode.LocalScale)
                        {
                            trans.localScale = From;
                        }
                    }

                    // The counter toggles between 0 and 1, and resetting the clock starts the next
                    // phase. A repeating tween never leaves the loop, so its callback never runs
                    // and only Abort ends it.
                    repeatCounter = (repeatCounter + 1) % 2;
                    timeAnimationStarted = Time.time;
                }
                else
                {
                    break;
                }
            }

            if (mode == Velrevia_TweenConstants.Mode.LocalPosition)
            {
                trans.localPosition = new Vector3(newX, newY, newZ);
            }
            else if (mode == Velrevia_TweenConstants.Mode.GlobalPosition)
            {
                trans.position = new Vector3(newX, newY, newZ);
            }
            else if (mode == Velrevia_TweenConstants.Mode.LocalScale)
            {
                trans.localScale = new Vector3(newX, newY, newZ);
            }

            // Waits until the end of the frame, so the Transform is written at most once per
            // frame.
            yield return new WaitForEndOfFrame();

            // The control is looked up again after every frame. An aborted tween removes its entry
            // and stops where it is, with no snap to Target and no callback.
            AnimateControl animateCntrl = GetAnimateControlFromID(ID);
            if (animateCntrl.AbortAnimation)
            {
                animateCntrl.DisposeFromList();
                yield break;
            }
        }


        // After a normal finish the Transform is set exactly to Target, whatever the curve shape
        // or CurveDeviation.
        if (mode == Velrevia_TweenConstants.Mode.LocalPosition)
        {
            trans.localPosition = Target;
        }
        else if (mode == Velrevia_TweenConstants.Mode.GlobalPosition)
        {
            trans.position = Target;
        }
        else if (mode == Velrevia_TweenConstants.Mode.LocalScale)
        {
            trans.localScale = Target;
        }

        // The callback runs once, only after the final snap.
        if (callBack != null)
        {
            callBack();
        }
    }
}

/// <summary>
/// Serializable, so the three curves can be edited in the inspector; each one starts as a straight
/// line from (0,0) to (1,1).
/// </summary>
[Serializable]
public class AnimationCurveXYZ
{
    public AnimationCurve CurveX, CurveY, CurveZ;

    public AnimationCurveXYZ()
    {
        CurveX = Velrevia_TweenExtenstions.CreateCurveForAnimation();
        CurveY = Velrevia_TweenExtenstions.CreateCurveForAnimation();
        CurveZ = Velrevia_TweenExtenstions.CreateCurveForAnimation();
    }

    ~AnimationCurveXYZ()
    {
        CurveX = null;
        CurveY = null;
        CurveZ = null;
        System.GC.Collect();
    }

    /// <summary>
    /// Pins the first key of each curve to (0,0) and its last key to (1,1), leaving any middle keys
    /// as they are.
    /// </summary>
    public void FixCurve()
    {
        Velrevia_TweenExtenstions.FixCurve(CurveX);
        Velrevia_TweenExtenstions.FixCurve(CurveY);
        Velrevia_TweenExtenstions.FixCurve(CurveZ);
    }
}


public class Velrevia_TweenConstants
{
    /// <summary>
    /// The mode picks which Transform property the tween reads and writes.
    /// </summary>
    public enum Mode
    {
        LocalPosition, LocalEulers, LocalScale, GlobalPosition, GlobalEulers
    }
}
