/// <summary>
/// Groups a helicopter's scene object references, resource name strings and tuning numbers into one
/// serializable class, so Unity can store it as a field and edit it in the Inspector.
/// </summary>
[System.Serializable]
public class HelicopterData
{
    public UnityEngine.GameObject body;
    public UnityEngine.GameObject barrel;
    public UnityEngine.GameObject mainRotor;
    public UnityEngine.GameObject tailRotor;
    public UnityEngine.GameObject muzzleFlash1;
    public UnityEngine.GameObject muzzleFlash2;
    /// <summary>
    /// These three strings start empty rather than null.
    /// </summary>
    public string projectile = string.Empty;
    public string muzzleFlash = string.Empty;
    public string sound = string.Empty;
    public float rotorSpeed;
    public UnityEngine.Rigidbody rigidBody;
    public UnityEngine.MeshCollider collider;
    /// <summary>
    /// The only numeric field with a default (25); the others start at zero until set.
    /// </summary>
    public float baseHeight = 25f;
    public UnityEngine.AudioSource rotorSound;
    public float idleToAimRange;
    public float aimSpeed;
    public float aimToFireAngle;
    public float rof;
    public float currentRof;
}
