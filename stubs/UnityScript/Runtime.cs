// Stand-in for the UnityScript runtime that the decompiled scripts call: Boo.Lang (Hash, DuckTypedAttribute),
// Boo.Lang.Runtime (RuntimeServices), UnityScript.Lang (Array, UnityRuntimeServices, Extensions) and
// UnityScript.Scripting (Evaluator and its context). Late-bound calls go through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
		public Hash() { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool) return (bool)o;
			if (o is UnityEngine.Object) return (UnityEngine.Object)o;
			if (o is string) return ((string)o).Length > 0;
			if (IsNumber(o)) return Convert.ToDouble(o) != 0;
			return true;
		}

		public static bool EqualityOperator(object a, object b)
		{
			if (a is UnityEngine.Object || b is UnityEngine.Object) return (a as UnityEngine.Object) == (b as UnityEngine.Object) && (a == null || a is UnityEngine.Object) && (b == null || b is UnityEngine.Object);
			if (a == null || b == null) return a == b;
			if (IsNumber(a) && IsNumber(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			return a.Equals(b);
		}

		private static bool IsNumber(object o) { return o is int || o is float || o is double || o is long || o is short || o is byte || o is decimal; }

		public static bool UnboxBoolean(object o) { return o is bool ? (bool)o : ToBool(o); }
		public static int UnboxInt32(object o) { return Convert.ToInt32(o); }
		public static float UnboxSingle(object o) { return Convert.ToSingle(o); }

		public static object Coerce(object value, Type to)
		{
			if (value == null || to.IsInstanceOfType(value)) return value;
			if (to == typeof(string)) return value.ToString();
			if (to == typeof(bool)) return ToBool(value);
			if (to.IsPrimitive) return Convert.ChangeType(value, to);
			MethodInfo op = Implicit(value.GetType(), to);
			if (op != null) return op.Invoke(null, new[] { value });
			throw new InvalidCastException("Cannot cast from " + value.GetType().Name + " to " + to.Name);
		}

		private static MethodInfo Implicit(Type from, Type to)
		{
			return from.GetMethods().Concat(to.GetMethods())
				.FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == to && m.GetParameters()[0].ParameterType.IsAssignableFrom(from));
		}

		public static string op_Addition(string a, string b) { return a + b; }
		public static string op_Addition(string a, object b) { return a + Convert.ToString(b); }
		public static string op_Addition(object a, string b) { return Convert.ToString(a) + b; }

		// String concatenation and number arithmetic, else the operands' own operator.
		public static object InvokeBinaryOperator(string op, params object[] operands)
		{
			object a = operands[0], b = operands[1];
			if (op == "op_Addition" && (a is string || b is string)) return Convert.ToString(a) + Convert.ToString(b);
			if (IsNumber(a) && IsNumber(b))
			{
				bool whole = (a is int || a is long || a is short || a is byte) && (b is int || b is long || b is short || b is byte);
				if (whole)
				{
					long x = Convert.ToInt64(a), y = Convert.ToInt64(b);
					switch (op)
					{
						case "op_Addition": return (int)(x + y);
						case "op_Subtraction": return (int)(x - y);
						case "op_Multiply": return (int)(x * y);
						case "op_Division": return (int)(x / y);
						case "op_Modulus": return (int)(x % y);
					}
				}
				bool dbl = a is double || b is double;
				double p = Convert.ToDouble(a), q = Convert.ToDouble(b), r;
				switch (op)
				{
					case "op_Addition": r = p + q; break;
					case "op_Subtraction": r = p - q; break;
					case "op_Multiply": r = p * q; break;
					case "op_Division": r = p / q; break;
					case "op_Modulus": r = p % q; break;
					default: throw new MissingMethodException(op);
				}
				return dbl ? (object)r : (float)r;
			}
			object[] args = { a, b };
			MethodInfo m = (a ?? b).GetType().GetMethods(BindingFlags.Public | BindingFlags.Static).Concat((b ?? a).GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
				.FirstOrDefault(mi => mi.Name == op && Fits(mi.GetParameters(), args));
			if (m == null) throw new MissingMethodException((a ?? b).GetType().Name, op);
			return m.Invoke(null, args);
		}

		public static object GetProperty(object target, string name)
		{
			if (target is IDictionary && !(target is Boo.Lang.Hash && name == "Count")) return ((IDictionary)target)[name];
			Type t = target.GetType();
			PropertyInfo p = t.GetProperty(name, Members);
			if (p != null) return p.GetValue(target, null);
			FieldInfo f = t.GetField(name, Members);
			if (f != null) return f.GetValue(target);
			if (name == "length") return UnityScript.Lang.Extensions.get_length(target);
			throw new MissingMemberException(t.Name, name);
		}

		public static object SetProperty(object target, string name, object value)
		{
			Type t = target.GetType();
			PropertyInfo p = t.GetProperty(name, Members);
			if (p != null) { p.SetValue(target, Coerce(value, p.PropertyType), null); return value; }
			FieldInfo f = t.GetField(name, Members);
			if (f != null) { f.SetValue(target, Coerce(value, f.FieldType)); return value; }
			if (target is IDictionary) { ((IDictionary)target)[name] = value; return value; }
			throw new MissingMemberException(t.Name, name);
		}

		// target[name][args...]: with an empty name, the target itself is indexed.
		public static object GetSlice(object target, string name, object[] args)
		{
			object o = name.Length == 0 ? target : GetProperty(target, name);
			if (o is IDictionary) return ((IDictionary)o)[args[0]];
			if (o is IList) return ((IList)o)[Convert.ToInt32(args[0])];
			if (o is string) return ((string)o)[Convert.ToInt32(args[0])];
			return Invoke(o, "get_Item", args);
		}

		public static object SetSlice(object target, string name, object[] args)
		{
			object o = name.Length == 0 ? target : GetProperty(target, name);
			object value = args[args.Length - 1];
			if (o is IDictionary) ((IDictionary)o)[args[0]] = value;
			else if (o is IList) ((IList)o)[Convert.ToInt32(args[0])] = value;
			else Invoke(o, "set_Item", args);
			return value;
		}

		internal static bool Fits(ParameterInfo[] ps, object[] args)
		{
			if (ps.Length != args.Length) return false;
			for (int i = 0; i < ps.Length; i++)
			{
				Type t = ps[i].ParameterType;
				if (args[i] == null ? t.IsValueType : !t.IsInstanceOfType(args[i]) && !(t.IsPrimitive && IsNumber(args[i])) && Implicit(args[i].GetType(), t) == null) return false;
			}
			return true;
		}

		// Calls the method of that name whose parameters take the arguments given; on a Type, a static one.
		public static object Invoke(object target, string name, object[] args)
		{
			Type t = target as Type ?? target.GetType();
			BindingFlags flags = target is Type ? BindingFlags.Public | BindingFlags.Static : Members;
			MethodInfo[] candidates = t.GetMethods(flags).Where(m => m.Name == name).ToArray();
			MethodInfo mi = candidates.FirstOrDefault(m => Fits(m.GetParameters(), args) && m.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(x => x))
				?? candidates.FirstOrDefault(m => Fits(m.GetParameters(), args));
			if (mi == null) throw new MissingMethodException(t.Name, name);
			ParameterInfo[] ps = mi.GetParameters();
			object[] converted = args.Select((a, i) => Coerce(a, ps[i].ParameterType)).ToArray();
			try { return mi.Invoke(target is Type ? null : target, converted); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}
	}
}

namespace UnityScript.Lang
{
	// UnityScript's growable array: setting an index past its end grows it.
	public class Array : CollectionBase
	{
		public static explicit operator Array(System.Array a) { Array r = new Array(); foreach (object o in a) r.InnerList.Add(o); return r; }

		public int length { get { return Count; } }

		public object this[int index]
		{
			get { return index < Count ? InnerList[index] : null; }
			set { while (Count <= index) InnerList.Add(null); InnerList[index] = value; }
		}

		public void Add(object o) { InnerList.Add(o); }
		public int Push(object o) { InnerList.Add(o); return Count; }

		public object Shift()
		{
			if (Count == 0) return null;
			object o = InnerList[0];
			InnerList.RemoveAt(0);
			return o;
		}
	}

	public static class Extensions
	{
		public static int get_length(object o)
		{
			if (o is string) return ((string)o).Length;
			if (o is ICollection) return ((ICollection)o).Count;
			return 0;
		}
	}

	// An entry of a Hash as a UnityScript for-in walks it.
	public sealed class HashEntry
	{
		public object key, val;
	}

	public static class UnityRuntimeServices
	{
		public static Type GetTypeOf(object o) { return o == null ? null : o.GetType(); }

		public static IEnumerator GetEnumerator(object o)
		{
			if (o is IDictionary)
			{
				List<HashEntry> entries = new List<HashEntry>();
				foreach (DictionaryEntry e in (IDictionary)o) entries.Add(new HashEntry { key = e.Key, val = e.Value });
				return entries.GetEnumerator();
			}
			if (o is IEnumerable) return ((IEnumerable)o).GetEnumerator();
			return new object[] { o }.GetEnumerator();
		}

		// Writes back a value type changed inside a for-in loop: nothing to do for reference entries.
		public static void Update(IEnumerator e, object newValue) { }

		// A late-bound call; when it returns an IEnumerator on a MonoBehaviour, it runs as a coroutine.
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			object r = Boo.Lang.Runtime.RuntimeServices.Invoke(target, name, args);
			UnityEngine.MonoBehaviour mb = target as UnityEngine.MonoBehaviour;
			if (r is IEnumerator && mb != null && scriptBaseType.IsAssignableFrom(target.GetType())) return mb.StartCoroutine_Auto((IEnumerator)r);
			return r;
		}
	}
}

namespace UnityScript.Scripting
{
	public interface IEvaluationDomainProvider
	{
		EvaluationDomain GetEvaluationDomain();
	}

	public class EvaluationDomain { }

	public class EvaluationContext
	{
		public readonly IEvaluationDomainProvider ScriptContainer;
		public EvaluationContext(IEvaluationDomainProvider container) { ScriptContainer = container; }
	}

	// eval(): the scripts only evaluate the name of one of their container's members ("sCapcom8").
	public static class Evaluator
	{
		/// <summary>
		/// Here any code that is not a member name of the container throws MissingMemberException,
		/// while UnityScript's eval compiles and runs the code.
		/// </summary>
		public static object Eval(EvaluationContext context, string code)
		{
			return Boo.Lang.Runtime.RuntimeServices.GetProperty(context.ScriptContainer, code.Trim());
		}
	}
}
