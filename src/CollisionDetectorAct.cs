using UnityEngine;

/// <summary>
/// Collision detection act of a sheep; holds no behaviour of its own.
/// </summary>
public class CollisionDetectorAct : MonoBehaviour
{
}
