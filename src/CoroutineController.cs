/*
 * Declares CoroutineController as an empty subclass of DDOLSingleton with no members.
 */
using UnityEngine;


public class CoroutineController : DDOLSingleton<CoroutineController> {
	 
}
