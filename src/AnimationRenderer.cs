using UnityEngine;

/// <summary>The animated light of a turret; it holds no behaviour of its own.</summary>
public class AnimationRenderer : MonoBehaviour {
}
