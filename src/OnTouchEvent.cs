/*
 * Touch callback receiving the listener object, one argument, and extra variadic parameters.
 */
using UnityEngine;

public delegate void OnTouchEventHandle(GameObject _listener, object _args, params object[] _params);
