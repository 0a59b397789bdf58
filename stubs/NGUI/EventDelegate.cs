// Stand-in for NGUI's EventDelegate (UI plug-in), written from the project's calls.
// A serialized call: a method of a component, found by its name when it runs.
using System;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	// Prefab keys: "target" (a component path, "path#Type") and "methodName".
	public MonoBehaviour target;
	public string methodName;

	public void Execute()
	{
		if (target == null || string.IsNullOrEmpty(methodName))
		{
			return;
		}

		MethodInfo method = null;
		for (Type type = target.GetType(); type != null && method == null; type = type.BaseType)
		{
			method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		}

		if (method == null)
		{
			Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + "()");
			return;
		}

		method.Invoke(target, null);
	}
}
