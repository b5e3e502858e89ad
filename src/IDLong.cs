/*
 * Wraps a long so that IDs for different T stay distinct types, and reserves long.MinValue as
 * Invalid. Values come from an IDLongSource<T> or from DeserializeFrom, and SerializeTo hands back
 * the raw long.
 */
using System;

namespace Shared
{
	// Typesafe wrapper around a long. Cannot be subclassed.
	public struct IDLong<T> : IEquatable<IDLong<T>>, IComparable<IDLong<T>>
	{
		public static readonly IDLong<T> Invalid = new IDLong<T>(long.MinValue);

		readonly long id;
		IDLong(long id)
		{
			this.id = id;
		}
		public IDLong(IDLongSource<T> source) : this(source.GenNewId()) {}

		public long SerializeTo()
		{
			return this.id;
		}

		public static IDLong<T> DeserializeFrom(long id)
		{
			return new IDLong<T>(id);
		}
		
		/// <summary>
		/// default(IDLong&lt;T&gt;) holds 0 and counts as valid, and Invalid sorts below every
		/// other value.
		/// </summary>
		public bool IsValid { get { return this.id != Invalid.id; } }

		/// <summary>
		/// The int shift widens to long before the addition, so only long overflow can wrap. In an
		/// unchecked context, long.MaxValue + 1 becomes long.MinValue, which is Invalid.
		/// </summary>
		public static IDLong<T> operator + (IDLong<T> id, int shift)
		{
			if(!id.IsValid)
			{
				return id;
			}
			return new IDLong<T>(id.id + shift);
		}

		public override string ToString()
		{
			return this.id == Invalid.id ? "Invalid" : this.id.ToString();
		}
		
		public static bool operator == (IDLong<T> id1, IDLong<T> id2)
		{
			return id1.id == id2.id;
		}
		public static bool operator != (IDLong<T> id1, IDLong<T> id2)
		{
			return id1.id != id2.id;
		}

		public static bool operator <= (IDLong<T> id1, IDLong<T> id2)
		{
			return id1.id <= id2.id;
		}
		public static bool operator >= (IDLong<T> id1, IDLong<T> id2)
		{
			return id1.id >= id2.id;
		}
		public static bool operator <  (IDLong<T> id1, IDLong<T> id2)
		{
			return id1.id <  id2.id;
		}
		public static bool operator >  (IDLong<T> id1, IDLong<T> id2)
		{
			return id1.id >  id2.id;
		}

		public override bool Equals(object obj)
		{
			if(obj is IDLong<T>)
			{
				return this.Equals((IDLong<T>)obj);
			}
			return false;
		}

		public bool Equals(IDLong<T> obj)
		{
			return this.id == obj.id;
		}

		/// <summary>
		/// A long cannot be returned directly as an int hash, so long.GetHashCode folds it down.
		/// </summary>
		public override int GetHashCode()
		{
			return this.id.GetHashCode();
		}

		public int CompareTo(IDLong<T> other)
		{
			return this.id.CompareTo(other.id);
		}
	}
}
