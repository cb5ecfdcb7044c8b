// Stand-in for the Visual J# runtime (com.ms.vjsharp), which no registry here serves:
// only the members that src/ calls.
using System;

namespace com.ms.vjsharp.cor
{
	public sealed class JavaInterfaceAttribute : Attribute
	{
	}

	public sealed class JavaFlagsAttribute : Attribute
	{
		public readonly int flags;

		public JavaFlagsAttribute(int flags)
		{
			this.flags = flags;
		}
	}

	public sealed class JavaThrownExceptionsAttribute : Attribute
	{
		public readonly string exceptions;

		public JavaThrownExceptionsAttribute(string exceptions)
		{
			this.exceptions = exceptions;
		}
	}
}

namespace com.ms.vjsharp.lang
{
	public static class ObjectImpl
	{
		/// <summary>
		/// Java's clone check: no class here is cloneable, so every object is refused.
		/// </summary>
		public static void clone(object obj)
		{
			throw new java.lang.CloneNotSupportedException(obj.GetType().FullName);
		}

		public static string jloToString(object obj)
		{
			return obj.GetType().FullName + "@" + obj.GetHashCode().ToString("x");
		}
	}
}
