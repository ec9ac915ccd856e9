/*
 * Holds seven inspector-assigned scene object references and has no logic of its own.
 */
using UnityEngine;

internal class MBPlayRoomObjects : MonoBehaviour
{
	public GameObject SceneBothEnd;

	public GameObject SceneDance;

	public GameObject SceneAeration;

	public GameObject SceneRest;

	public GameObject SceneShowTime;

	public GameObject SceneEnding;

	public GameObject Default;
}
