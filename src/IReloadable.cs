/*
 * Declares one parameterless LoadData call that implementing types must provide.
 */
using UnityEngine;
public interface IReloadable
{
	void LoadData ();
}
