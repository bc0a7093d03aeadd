using UnityEngine;

/// <summary>
/// Marks a weapon prefab with the gun it gives.
/// </summary>
public class Gun : MonoBehaviour
{
    public KPIFGun gunType;
}
