/*
 * Holds a joystick's two axis readings as plain x and y floats.
 */
using UnityEngine;

public class JoystickData {

    public float x;
    public float y;
}
