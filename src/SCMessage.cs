/*
 * Delegate signatures for message dispatch, number changes and state changes, passing new before
 * old.
 */
using UnityEngine;

public delegate void MessageEvent(Message message);

public delegate void NumberChangedEvent (object sender, object newNumber, object oldNumber);

public delegate void StateChangedEvent (object sender, EnumObjectState newState, EnumObjectState oldState);
