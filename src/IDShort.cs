/*
 * Wraps a short so that IDs for different T stay distinct types, and reserves short.MinValue
 * (-32768) as Invalid. Values come from an IDShortSource<T> or from DeserializeFrom, and
 * SerializeTo hands back the raw short.
 */
using System;

namespace Shared
{
	// Typesafe wrapper around a short. Cannot be subclassed.
	public struct IDShort<T> : IEquatable<IDShort<T>>, IComparable<IDShort<T>>
	{
		public static readonly IDShort<T> Invalid = new IDShort<T>(short.MinValue);

		readonly short id;
		IDShort(short id)
		{
			this.id = id;
		}
		public IDShort(IDShortSource<T> source) : this(source.GenNewId()) {}

		public short SerializeTo()
		{
			return this.id;
		}

		public static IDShort<T> DeserializeFrom(short id)
		{
			return new IDShort<T>(id);
		}
		
		/// <summary>
		/// default(IDShort&lt;T&gt;) holds 0 and counts as valid.
		/// </summary>
		public bool IsValid { get { return this.id != Invalid.id; } }

		/// <summary>
		/// Valid IDs are added in int arithmetic and cast back to short, which wraps in an
		/// unchecked context. For example, 100 + 5 gives 105, while 32767 + 1 gives 32768, which
		/// truncates to -32768, the Invalid value.
		/// </summary>
		public static IDShort<T> operator + (IDShort<T> id, int shift)
		{
			if(!id.IsValid)
			{
				return id;
			}
			return new IDShort<T>((short)(id.id + shift));
		}

		public override string ToString()
		{
			return this.id == Invalid.id ? "Invalid" : this.id.ToString();
		}
		
		public static bool operator == (IDShort<T> id1, IDShort<T> id2)
		{
			return id1.id == id2.id;
		}
		public static bool operator != (IDShort<T> id1, IDShort<T> id2)
		{
			return id1.id != id2.id;
		}

		public static bool operator <= (IDShort<T> id1, IDShort<T> id2)
		{
			return id1.id <= id2.id;
		}
		public static bool operator >= (IDShort<T> id1, IDShort<T> id2)
		{
			return id1.id >= id2.id;
		}
		public static bool operator <  (IDShort<T> id1, IDShort<T> id2)
		{
			return id1.id <  id2.id;
		}
		public static bool operator >  (IDShort<T> id1, IDShort<T> id2)
		{
			return id1.id >  id2.id;
		}

		public override bool Equals(object obj)
		{
			if(obj is IDShort<T>)
			{
				return this.Equals((IDShort<T>)obj);
			}
			return false;
		}

		public bool Equals(IDShort<T> obj)
		{
			return this.id == obj.id;
		}

		/// <summary>
		/// The short widens implicitly to int, so equal IDs produce equal hashes.
		/// </summary>
		public override int GetHashCode()
		{
			return this.id;
		}

		public int CompareTo(IDShort<T> other)
		{
			return this.id.CompareTo(other.id);
		}
	}
}
