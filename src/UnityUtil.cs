using UnityEngine;
using System;
using System.Collections;
using System.Reflection;

/// <summary>
/// Coroutine helpers.
/// </summary>
public static class UnityUtil {
	/// <summary>
	/// Waits until a member of the target (a field, property or method without arguments, read on
	/// the target or one of its components) compares to the value with the operator ("==" or "!=").
	/// A member that cannot be found ends the wait.
	/// </summary>
	public static IEnumerator WaitFor(object target, string member, string op, object value) {
		while(true) {
			object current = null;
			bool found = false;
			object[] owners = target is Component ? (object[])((Component)target).GetComponents<Component>() : new object[] { target };
			foreach(object owner in owners) {
				Type type = owner.GetType();
				PropertyInfo property = type.GetProperty(member);
				FieldInfo field = type.GetField(member);
				MethodInfo method = type.GetMethod(member, Type.EmptyTypes);
				if(property != null) { current = property.GetValue(owner, null); found = true; break; }
				if(field != null) { current = field.GetValue(owner); found = true; break; }
				if(method != null) { current = method.Invoke(owner, null); found = true; break; }
			}
			if(!found) yield break;
			bool equal = Equals(current, value);
			if(op == "==" ? equal : !equal) yield break;
			yield return null;
		}
	}
}
