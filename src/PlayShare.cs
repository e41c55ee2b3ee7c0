using UnityEngine;

/// <summary>
/// Sits on the root of each vehicle prefab (GameContext.prefabs); bodyMaterial is the paint the
/// garage previews and the race applies.
/// </summary>
public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;
}
