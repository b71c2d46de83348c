// Replacement for Boo's runtime services (Boo.Lang.dll, which no registry serves): the late-bound
// calls that the scripts make, done by reflection. Written from those calls alone.
using System;
using System.Linq;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>The field or property of that name on the type or a base type, public or not.</summary>
		static MemberInfo Member(Type type, string name)
		{
			for (var t = type; t != null; t = t.BaseType)
			{
				var member = (MemberInfo)t.GetField(name, Any | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, Any | BindingFlags.DeclaredOnly);
				if (member != null) return member;
			}
			throw new MissingMemberException(type.Name, name);
		}

		internal static object GetProperty(object target, string name)
		{
			var member = Member(target.GetType(), name);
			return member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);
		}

		/// <summary>On a boxed struct the box itself is changed.</summary>
		public static object SetProperty(object target, string name, object value)
		{
			var member = Member(target.GetType(), name);
			if (member is FieldInfo f) f.SetValue(target, Coerce(value, f.FieldType));
			else ((PropertyInfo)member).SetValue(target, Coerce(value, ((PropertyInfo)member).PropertyType));
			return value;
		}

		/// <summary>With no name, indexes target itself; else the member of that name.</summary>
		public static object GetSlice(object target, string name, object[] args)
		{
			if (name != "") target = GetProperty(target, name);
			if (target is Array array) return array.GetValue(args.Select(Convert.ToInt32).ToArray());
			return Invoke(target, "get_Item", args);
		}

		static bool Takes(Type parameter, object arg) =>
			arg == null ? !parameter.IsValueType : parameter.IsInstanceOfType(arg) || parameter.IsPrimitive && arg.GetType().IsPrimitive;

		static MethodInfo Pick(Type type, string name, object[] args) => type.GetMethods(Any | BindingFlags.FlattenHierarchy).FirstOrDefault(m =>
			m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == args.Length &&
			m.GetParameters().Select((p, i) => Takes(p.ParameterType, args[i])).All(ok => ok));

		static object Call(MethodInfo method, object target, object[] args)
		{
			var converted = method.GetParameters().Select((p, i) => Coerce(args[i], p.ParameterType)).ToArray();
			return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, converted, null);
		}

		/// <summary>The non-generic method of that name whose parameters take the arguments.</summary>
		public static object Invoke(object target, string name, object[] args) =>
			Call(Pick(target.GetType(), name, args) ?? throw new MissingMethodException(target.GetType().Name, name), target, args);

		/// <summary>The operator method (such as op_Addition) of that name on either operand's type.</summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			var args = new[] { lhs, rhs };
			var method = Pick(lhs.GetType(), operatorName, args) ?? Pick(rhs.GetType(), operatorName, args) ?? throw new MissingMethodException(lhs.GetType().Name, operatorName);
			return Call(method, null, args);
		}

		static bool IsNumber(object o) => o != null && o.GetType().IsPrimitive;

		/// <summary>Numbers compare by value whatever their types.</summary>
		public static bool EqualityOperator(object lhs, object rhs) =>
			IsNumber(lhs) && IsNumber(rhs) ? Convert.ToDouble(lhs) == Convert.ToDouble(rhs) : Equals(lhs, rhs);

		public static float UnboxSingle(object value) => Convert.ToSingle(value);
		public static int UnboxInt32(object value) => Convert.ToInt32(value);
		public static bool ToBool(object value) => value is bool b ? b : value != null;

		/// <summary>Converts numbers to the wanted number or enum type; anything else passes as it is.</summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (toType.IsEnum) return Enum.ToObject(toType, value);
			return Convert.ChangeType(value, toType);
		}
	}
}
