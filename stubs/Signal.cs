// Stand-in for the third-party "Signals" Unity package: a serialisable inspector callback (a target
// object and a method name) and the [Signal] marker for the methods it may call.
using System;
using UnityEngine;

[Serializable]
public class Signal
{
	public GameObject target;
	public string method;

	/// <summary>Calls the method by name on the target's scripts that have it.</summary>
	public void Invoke()
	{
		if (target == null) return;
		foreach (Component c in target._components.ToArray()) if (c is MonoBehaviour) PlayerLoop.Send(c, method);
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class SignalAttribute : Attribute { }
