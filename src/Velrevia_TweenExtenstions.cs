/*
 * Curve helpers and the entry point for starting a tween. Curves are shaped to run from (0,0) to
 * (1,1), so a curve value of 1 means the full distance to Target. Animate registers an
 * AnimateControl under a random ID and hands the work to the controller singleton.
 */
using UnityEngine;
using System;

public static class Velrevia_TweenExtenstions
{

    public static void FixCurve(this AnimationCurve curve)
    {
        Keyframe[] keys = curve.keys;

        // With fewer than two keys the curve is left unchanged after an error log.
        if (keys == null || keys.Length < 2)
        {
            Debug.LogError("FixCurve Error : There must be atleast two keys in curve to fix it.");
            return;
        }

        keys[0].time = 0;
        keys[0].value = 0;
        keys[keys.Length - 1].time = 1;
        keys[keys.Length - 1].value = 1;

        // AnimationCurve.keys returns a copy, so the edited array must be assigned back for the
        // change to take effect.
        curve.keys = keys;
    }

    public static AnimationCurve CreateCurveForAnimation()
    {
        AnimationCurve _curve = new AnimationCurve();

        Keyframe[] keys = new Keyframe[2];
        keys[0] = new Keyframe(0, 0);
        keys[1] = new Keyframe(1, 1);
        _curve.keys = keys;

        return _curve;
    }

    public static int Animate(this Transform trans, Velrevia_TweenConstants.Mode mode, Vector3 Target, float TimeLength
                                , float startDelay, bool doRepeat, AnimationCurveXYZ PathOfAnimation, Vector3 CurveDeviation, Action callBack)
    {
        // Integer Random.Range excludes its upper bound, so this gives an eight-digit ID. The
        // returned ID is what a caller passes to GetAnimateControlFromID in order to call Abort.
        int randomID = UnityEngine.Random.Range(10000000, 99999999);

        AnimateControl animateCntrl = new AnimateControl(randomID);
        Velrevia_TweenController.AddAnimateControl(animateCntrl);

        Velrevia_TweenController.Instance.Animate(mode, trans, Target, TimeLength, startDelay, doRepeat, PathOfAnimation, CurveDeviation, callBack, randomID);

        return randomID;
    }
}
