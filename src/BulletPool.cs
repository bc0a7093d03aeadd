using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's pooled bullets by kind; cleared before leaving the battle scene.
/// </summary>
public class BulletPool
{
    public static Dictionary<string, List<GameObject>> dict = new Dictionary<string, List<GameObject>>();
}
