// Stand-in for the parts of the Java class library that the Visual J# runtime carries:
// only the members that src/ calls, handed on to the .NET framework.
using System;
using System.Text;

namespace java.lang
{
	public class IllegalStateException : Exception
	{
		public IllegalStateException(string message) : base(message)
		{
		}
	}

	public class CloneNotSupportedException : Exception
	{
		public CloneNotSupportedException(string message) : base(message)
		{
		}
	}

	public sealed class StringBuffer
	{
		private readonly StringBuilder builder = new StringBuilder();

		public StringBuffer append(string str)
		{
			builder.Append(str);
			return this;
		}

		public override string ToString()
		{
			return builder.ToString();
		}
	}
}

namespace java.util
{
	public class LinkedList
	{
		private readonly System.Collections.Generic.LinkedList<object> list = new System.Collections.Generic.LinkedList<object>();

		public void addFirst(object obj)
		{
			list.AddFirst(obj);
		}

		public void addLast(object obj)
		{
			list.AddLast(obj);
		}

		public object removeFirst()
		{
			object first = list.First.Value;
			list.RemoveFirst();
			return first;
		}

		public int size()
		{
			return list.Count;
		}

		public bool isEmpty()
		{
			return list.Count == 0;
		}
	}
}
