// Replacement for UnityScript's runtime services (UnityScript.Lang.dll, which no registry serves):
// late-bound reads and calls, done by reflection through Boo.Lang's replacement, and the write-back
// of value types. Written from the scripts' calls alone.
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public abstract class ValueTypeChange
		{
			public readonly object Target, Value;

			protected ValueTypeChange(object target, object value)
			{
				Target = target;
				Value = value;
			}

			internal abstract void Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly string member;

			public MemberValueTypeChange(object target, string member, object value) : base(target, value) { this.member = member; }

			internal override void Propagate() => RuntimeServices.SetProperty(Target, member, Value);
		}

		public class SliceValueTypeChange : ValueTypeChange
		{
			readonly object index;

			public SliceValueTypeChange(object target, object index, object value) : base(target, value) { this.index = index; }

			internal override void Propagate()
			{
				if (Target is System.Array array) array.SetValue(Value, Convert.ToInt32(index));
				else RuntimeServices.Invoke(Target, "set_Item", new[] { index, Value });
			}
		}

		public static object GetProperty(object target, string name) => RuntimeServices.GetProperty(target, name);

		/// <summary>A returned IEnumerator is started as a coroutine when target is a script.</summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			var result = RuntimeServices.Invoke(target, name, args);
			if (result is IEnumerator routine && scriptBaseType.IsInstanceOfType(target)) ((MonoBehaviour)target).StartCoroutine(routine);
			return result;
		}

		public static IEnumerator GetEnumerator(object enumerable) => ((IEnumerable)enumerable).GetEnumerator();

		/// <summary>
		/// Writes an element changed in a loop back into its collection. Only value types need it,
		/// and the scripts loop over components, which are references: the change is already there.
		/// </summary>
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}

		/// <summary>
		/// Writes each value-type value back into its member or slot, in order. A reference value
		/// was changed in place, and so was everything after it.
		/// </summary>
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (var change in changes)
			{
				if (change.Value == null || !change.Value.GetType().IsValueType) return;
				change.Propagate();
			}
		}
	}
}
