// Stand-in for the Ultimate Toon Water renderer (outside code, not rebuilt): a flat water surface
// at the object's own height.
using UnityEngine;

public class UltimateToonWaterC : MonoBehaviour
{
    public float getHeightByPos(Vector3 position) { return transform.position.y; }
}
