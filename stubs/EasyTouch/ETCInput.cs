// Stand-in for EasyTouch's ETCInput (not the real library).
using UnityEngine;

/// <summary>
/// Finds EasyTouch controls by name.
/// </summary>
public static class ETCInput
{
    /// <summary>
    /// The live joystick whose object has the given name, or null when there is none.
    /// </summary>
    public static ETCJoystick GetControlJoystick(string name)
    {
        foreach (ETCJoystick joystick in Object.FindObjectsOfType<ETCJoystick>())
        {
            if (joystick.gameObject.name == name)
            {
                return joystick;
            }
        }
        return null;
    }
}
