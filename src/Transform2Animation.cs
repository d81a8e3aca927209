/*
 * Records the local transforms of a list of objects over time and turns the samples into an
 * AnimationClip. StartRecording launches a coroutine that, once per frame or once per physics
 * step, asks each RecordElement to store a time-stamped copy of its transform's local position,
 * rotation and scale. StopRecording ends that coroutine, and BuildAnimationClip then reads the
 * stored samples through RecordElement.GetAnimationCurve, which reduces and smooths each channel
 * before it becomes a curve. Recording must run before building, since recordElements is only
 * filled when a recording starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Transform2Animation : MonoBehaviour {
#region Inspector
	/// <summary>
	/// Copied into every RecordElement when recording starts; GetAnimationCurve simplifies with a
	/// tolerance of 1 - Accuracy, so the default 0.1 gives 0.9.
	/// </summary>
	public float Accuracy = 0.1f;
	public enum RecordInterval {
		DeltaTime,FixedDeltaTime
	};
	public RecordInterval currentRecordInterval;
	public bool recordLocalPosition = true;
	public bool recordLocalRotation = true;
	public bool recordLocalScale = false;
#endregion

	public List<Transform> _recordList = new List<Transform>();
	private bool isRecording;
	private IEnumerator recordRoutine;
	public bool IsRecording {
		get { return isRecording; }
	}
	private float timeRecordingStarted;
	
	public AnimationClip generatedAnimationClip;
	public RecordElement[] recordElements;
	
#region AddDataKey Methods
	public void StartRecording() {
		if(!isRecording) {
			isRecording = true;
			// The interval is read only here, so changing it mid-recording has no effect until the
			// next StartRecording.
			if(currentRecordInterval == RecordInterval.DeltaTime)
				StartCoroutine(recordRoutine = Record_DeltaTime());
			else
				StartCoroutine(recordRoutine = Record_FixedDeltaTime());
		}
	}
	
	/// <summary>
	/// The coroutine is stopped at once, so a new recording never shares samples with it;
	/// recordElements are kept so BuildAnimationClip can still read them.
	/// </summary>
	public void StopRecording() {
		if(isRecording) {
			isRecording = false;
			StopCoroutine(recordRoutine);
		}
	}
	
	private IEnumerator Record_DeltaTime() {
		// Both the start time and every key use Time.time, so the first key lands at or near 0
		// seconds.
		timeRecordingStarted = Time.time;
		InitRecordElements(timeRecordingStarted);
		while(isRecording) {
			AddRecordKey_DeltaTime();
			// Samples after the frame is finished, so changes made in this frame's updates are
			// caught.
			yield return new WaitForEndOfFrame();
		}
	}
	
	private IEnumerator Record_FixedDeltaTime() {
		// Uses Time.fixedTime to match the physics-step sampling that follows.
		timeRecordingStarted = Time.fixedTime;
		InitRecordElements(timeRecordingStarted);
		while(isRecording) {
			AddRecordKey_FixedDeltaTime();
			yield return new WaitForFixedUpdate();
		}
	}
	
	/// <summary>
	/// Reads the samples kept from the last recording; each channel becomes a separate float curve,
	/// with rotation written as the four quaternion components.
	/// </summary>
	public void BuildAnimationClip() {
		generatedAnimationClip = new AnimationClip();
		for(int i=0; i<recordElements.Length; i++) {
			RecordElement ele = recordElements[i];
			// Curve paths are relative to this object, so the clip plays back on a hierarchy
			// shaped like the recorded one.
			string relativePath = ele.RelativePath(transform);
			if(recordLocalPosition) {
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localPosition.x", ele.GetAnimationCurve("localPosition.x"));
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localPosition.y", ele.GetAnimationCurve("localPosition.y"));
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localPosition.z", ele.GetAnimationCurve("localPosition.z"));
			}
			if(recordLocalRotation) {
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localRotation.x", ele.GetAnimationCurve("localRotation.x"));
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localRotation.y", ele.GetAnimationCurve("localRotation.y"));
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localRotation.z", ele.GetAnimationCurve("localRotation.z"));
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localRotation.w", ele.GetAnimationCurve("localRotation.w"));
			}
			if(recordLocalScale) {
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localScale.x", ele.GetAnimationCurve("localScale.x"));
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localScale.y", ele.GetAnimationCurve("localScale.y"));
				generatedAnimationClip.SetCurve(relativePath, typeof(Transform), "localScale.z", ele.GetAnimationCurve("localScale.z"));
			}
		}
	}
	
	/// <summary>
	/// Discards samples from any earlier recording and builds one element per entry of _recordList,
	/// in the same order.
	/// </summary>
	private void InitRecordElements(float timeStarted) {
		recordElements = new RecordElement[_recordList.Count];
		for(int i=0; i<_recordList.Count; i++) {
			recordElements[i] = new RecordElement(_recordList[i], timeStarted);
			recordElements[i].Accuracy = Accuracy;
		}
	}	
	
	private void AddRecordKey_DeltaTime() {
		// recordElements was sized from _recordList at start, so the list's count must stay the
		// same while recording.
		for(int i=0; i<_recordList.Count; i++) {
			recordElements[i].AddKey_DeltaTime();
		}
	}
	
	private void AddRecordKey_FixedDeltaTime() {
		for(int i=0; i<_recordList.Count; i++) {
			recordElements[i].AddKey_FixDeltaTime();
		}
	}
#endregion
}

public class RecordElement {
	public Transform transform;
	public float Accuracy;
	private float _timeStarted;
	public List<DataOfTransform> ListOfDataTransform = new List<DataOfTransform>();
	
	public RecordElement(Transform trans, float timeStarted) {
		transform = trans;
		_timeStarted = timeStarted;
	}
	
	/// <summary>
	/// Builds one channel from the stored samples; a mode string matching none of the branches
	/// leaves every key value at 0.
	/// </summary>
	public AnimationCurve GetAnimationCurve(string mode) {
		AnimationCurve curve = new AnimationCurve();
		
		Keyframe[] myKeys = new Keyframe[ListOfDataTransform.Count];
		for(int i=0; i<myKeys.Length; i++) {
			DataOfTransform aData = ListOfDataTransform[i];
			myKeys[i].time = aData.time;
			if(mode == "localPosition.x") {
				myKeys[i].value = aData.LocalPosition.x;
			} else if(mode == "localPosition.y") {
				myKeys[i].value = aData.LocalPosition.y;
			} else if(mode == "localPosition.z") {
				myKeys[i].value = aData.LocalPosition.z;
			} else if(mode == "localRotation.x") {
				myKeys[i].value = aData.LocalRotation.x;
			} else if(mode == "localRotation.y") {
				myKeys[i].value = aData.LocalRotation.y;
			} else if(mode == "localRotation.z") {
				myKeys[i].value = aData.LocalRotation.z;
			} else if(mode == "localRotation.w") {
				myKeys[i].value = aData.LocalRotation.w;
			} else if(mode == "localScale.x") {
				myKeys[i].value = aData.LocalScale.x;
			} else if(mode == "localScale.y") {
				myKeys[i].value = aData.LocalScale.y;
			} else if(mode == "localScale.z") {
				myKeys[i].value = aData.LocalScale.z;
			}
		}
		
		List<Vector2> listVector = new List<Vector2>();
		for(int i=0; i<myKeys.Length; i++) {
			listVector.Add(new Vector2(myKeys[i].time, myKeys[i].value));
		}
		// The samples go to the simplifier as (time, value) points, with tolerance 1 - Accuracy.
		List<Vector2> curveSimplified = PointSimplifier.RamerDouglasPeucker(listVector, 1-Accuracy, 0, -1);
		
		myKeys = new Keyframe[curveSimplified.Count];
		for(int i=0; i<curveSimplified.Count; i++) {
			myKeys[i].time = curveSimplified[i].x;
			myKeys[i].value = curveSimplified[i].y;
		}
		
		curveSimplified.Clear();
		listVector.Clear();

		curve.keys = myKeys;
		// Each remaining key then gets smoothed tangents with weight 0.5.
		SmoothCurve(curve);
		return curve;
	}
	
	public void SmoothCurve(AnimationCurve curve) {
		for(int i=0; i<curve.keys.Length; i++) {
			curve.SmoothTangents(i, 0.5f);
		}
	}

	/// <summary>
	/// Walks up from the recorded transform to mainParent, putting each name in front. For Hand
	/// under Arm under the root, path becomes "Hand/" then "Arm/Hand/", and the trailing slash is
	/// cut to give "Arm/Hand"; for the root itself the result is empty.
	/// </summary>
	public string RelativePath(Transform mainParent) {
		string path = string.Empty;
		Transform parent = transform;
		while(parent != mainParent) {
			path = parent.name + "/" + path;
			parent = parent.parent;
		}
		if(path.Length == 0)
			return path;
		return path.Substring(0, path.Length-1);
	}
	
	public void AddKey_DeltaTime() {
		DataOfTransform aDataAnimTransform;
		aDataAnimTransform = new DataOfTransform();
		aDataAnimTransform.LocalPosition = transform.localPosition;
		aDataAnimTransform.LocalRotation = transform.localRotation;
		aDataAnimTransform.LocalScale = transform.localScale;
		aDataAnimTransform.time = Time.time - _timeStarted;
		ListOfDataTransform.Add(aDataAnimTransform);
	}
	
	public void AddKey_FixDeltaTime() {
		DataOfTransform aDataAnimTransform;
		aDataAnimTransform = new DataOfTransform();
		aDataAnimTransform.LocalPosition = transform.localPosition;
		aDataAnimTransform.LocalRotation = transform.localRotation;
		aDataAnimTransform.LocalScale = transform.localScale;
		// Same as AddKey_DeltaTime, except the time comes from the fixed-step clock.
		aDataAnimTransform.time = Time.fixedTime - _timeStarted;
		ListOfDataTransform.Add(aDataAnimTransform);		
	}
}
