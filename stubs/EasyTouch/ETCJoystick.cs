// Stand-in for EasyTouch's ETCJoystick (not the real library).
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// An on-screen stick; while held it reports its direction through onMove every frame.
/// </summary>
public class ETCJoystick : MonoBehaviour
{
    /// <summary>
    /// Event carrying the stick's direction.
    /// </summary>
    public class OnMoveHandler : UnityEvent<Vector2>
    {
    }

    /// <summary>Raised every frame while the stick is held, with its direction.</summary>
    public OnMoveHandler onMove = new OnMoveHandler();

    private bool _held;
    private Vector2 _direction;

    /// <summary>
    /// Stand-in only: holds the stick in the given direction (the host and tests move it).
    /// </summary>
    public void Hold(Vector2 direction)
    {
        _held = true;
        _direction = direction;
    }

    /// <summary>
    /// Stand-in only: lets the stick go.
    /// </summary>
    public void LetGo()
    {
        _held = false;
    }

    private void Update()
    {
        if (_held)
        {
            onMove.Invoke(_direction);
        }
    }
}
