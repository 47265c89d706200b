//摇杆事件处理
public delegate void JoystickMoveDelegate(JoystickData data);
