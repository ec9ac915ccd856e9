/*
 * Counts the loaded textures, animation clips, materials and meshes and shows each count as
 * on-screen GUIText, refreshing at most once every five seconds. The static constructor builds the
 * four labels once, stacked downward from the top-left, parents them to a persistent root and puts
 * all five objects on the "UI3" layer. Nothing refreshes by itself: a caller has to keep calling
 * UpdateLeakCounts, which ignores calls until five seconds have passed since the last refresh.
 */
using UnityEngine;

namespace App.Layout
{
  internal static class LeakMonitor
  {
    private const string UiLayerName = "UI3";
    private static GameObject textureLabel;
    private static GameObject animationLabel;
    private static GameObject materialLabel;
    private static GameObject meshLabel;
    private static float lastUpdateTime;

    /// <summary>
    /// Runs before the first use of the class, so the labels are created on the first
    /// UpdateLeakCounts call; because lastUpdateTime starts at that moment, their counts are only
    /// filled in five seconds later.
    /// </summary>
    static LeakMonitor()
    {
      textureLabel = new GameObject("TextureLeak", new System.Type[] { typeof (GUIText) });
      animationLabel = new GameObject("AnimationLeak", new System.Type[] { typeof (GUIText) });
      materialLabel = new GameObject("MaterialLeak", new System.Type[] { typeof (GUIText) });
      meshLabel = new GameObject("MeshLeak", new System.Type[] { typeof (GUIText) });
      lastUpdateTime = Time.time;
      // GUIText reads its transform position as viewport coordinates, so x 0.05 sits near the left
      // edge and each label is 0.05 of the screen height below the one before.
      textureLabel.transform.position = new Vector3(0.05f, 1f, 0.0f);
      animationLabel.transform.position = new Vector3(0.05f, 0.95f, 0.0f);
      materialLabel.transform.position = new Vector3(0.05f, 0.9f, 0.0f);
      meshLabel.transform.position = new Vector3(0.05f, 0.85f, 0.0f);
      // Kept alive across scene loads, like the root created below, so the counts stay on screen
      // after a level change.
      Object.DontDestroyOnLoad(textureLabel);
      Object.DontDestroyOnLoad(animationLabel);
      Object.DontDestroyOnLoad(materialLabel);
      Object.DontDestroyOnLoad(meshLabel);
      GameObject gameObject = new GameObject("MemoryLeak");
      Object.DontDestroyOnLoad(gameObject);
      textureLabel.transform.parent = gameObject.transform;
      animationLabel.transform.parent = gameObject.transform;
      materialLabel.transform.parent = gameObject.transform;
      meshLabel.transform.parent = gameObject.transform;
      gameObject.layer = LayerMask.NameToLayer("UI3");
      textureLabel.layer = LayerMask.NameToLayer("UI3");
      animationLabel.layer = LayerMask.NameToLayer("UI3");
      materialLabel.layer = LayerMask.NameToLayer("UI3");
      meshLabel.layer = LayerMask.NameToLayer("UI3");
    }

    public static void UpdateLeakCounts()
    {
      if ((double) Time.time - LeakMonitor.lastUpdateTime < 5.0)
        return;
      // Each call scans all loaded objects of that type; the gate above limits these four scans to
      // one pass per five seconds.
      Texture[] textureArray = (Texture[]) Object.FindObjectsOfType(typeof (Texture));
      textureLabel.guiText.text = "Texture: " + textureArray.Length.ToString();
      AnimationClip[] animationClipArray = (AnimationClip[]) Object.FindObjectsOfType(typeof (AnimationClip));
      animationLabel.guiText.text = "AnimationClip: " + animationClipArray.Length.ToString();
      Material[] materialArray = (Material[]) Object.FindObjectsOfType(typeof (Material));
      materialLabel.guiText.text = "Material: " + materialArray.Length.ToString();
      Mesh[] meshArray = (Mesh[]) Object.FindObjectsOfType(typeof (Mesh));
      meshLabel.guiText.text = "Mesh: " + meshArray.Length.ToString();
      // Stamping the time only after the scans starts the next five-second window from this
      // refresh.
      LeakMonitor.lastUpdateTime = Time.time;
    }
  }
}
