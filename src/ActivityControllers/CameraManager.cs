/*
 * A lazily created singleton keeps a use count per camera; AddCamera and RemoveCamera only change
 * counts, and nothing shows until Refresh turns on each camera in MBUICameras' map with a count
 * above zero and turns off the rest. ShowUI first turns on the cameras' root object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ActivityControllers
{
	/// <summary>
	/// Counts how many enabled panels use each UI camera; Refresh turns on the cameras in use and
	/// turns off the others.
	/// </summary>
	public class CameraManager
	{
		private static CameraManager instance;
		private readonly Dictionary<TrackEvent, int> useCounts = new Dictionary<TrackEvent, int>();

		public static CameraManager GetInstance()
		{
			if (instance == null)
			{
				instance = new CameraManager();
			}
			return instance;
		}

		public void AddCamera(TrackEvent camera)
		{
			int count;
			// A missing key leaves count 0, so the first add stores 1.
			useCounts.TryGetValue(camera, out count);
			useCounts[camera] = count + 1;
		}

		public void RemoveCamera(TrackEvent camera)
		{
			int count;
			// Counts stop at zero; a remove without a matching add is ignored.
			if (useCounts.TryGetValue(camera, out count) && count > 0)
			{
				useCounts[camera] = count - 1;
			}
		}

		public int GetUseCount(TrackEvent camera)
		{
			int count;
			useCounts.TryGetValue(camera, out count);
			return count;
		}

		public void Refresh()
		{
			MBUICameras cameras = MBUICameras.Instance;
			if (cameras == null)
			{
				return;
			}
			foreach (KeyValuePair<TrackEvent, GameObject> pair in cameras.UICamerasMap)
			{
				NGUITools.SetActive(pair.Value, GetUseCount(pair.Key) > 0);
			}
		}

		public void ShowUI()
		{
			if (MBUICameras.Instance != null)
			{
				NGUITools.SetActive(MBUICameras.Instance.gameObject, true);
			}
			Refresh();
		}
	}
}
