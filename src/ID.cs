/*
 * Wraps an int so that IDs for different T cannot be mixed, and reserves int.MinValue as the
 * Invalid marker. New values come either from an IDSource<T> or from DeserializeFrom, and
 * SerializeTo hands back the raw int for storage.
 */
using System;

namespace Shared
{
	// Typesafe wrapper around an int. Cannot be subclassed.
	public struct ID<T> : IEquatable<ID<T>>, IComparable<ID<T>>
	{
		public static readonly ID<T> Invalid = new ID<T>(int.MinValue);

		readonly int id;
		ID(int id)
		{
			this.id = id;
		}
		public ID(IDSource<T> source) : this(source.GenNewId()) {}

		public int SerializeTo()
		{
			return this.id;
		}

		public static ID<T> DeserializeFrom(int id)
		{
			return new ID<T>(id);
		}
		
		/// <summary>
		/// default(ID&lt;T&gt;) holds 0, which counts as valid, since only int.MinValue is invalid.
		/// </summary>
		public bool IsValid { get { return this.id != Invalid.id; } }

		/// <summary>
		/// Invalid is returned unchanged. Otherwise the sum wraps in an unchecked context, so
		/// int.MaxValue + 1 lands on int.MinValue and yields Invalid.
		/// </summary>
		public static ID<T> operator + (ID<T> id, int shift)
		{
			if(!id.IsValid)
			{
				return id;
			}
			return new ID<T>(id.id + shift);
		}

		public override string ToString()
		{
			return this.id == Invalid.id ? "Invalid" : this.id.ToString();
		}
		
		public static bool operator == (ID<T> id1, ID<T> id2)
		{
			return id1.id == id2.id;
		}
		public static bool operator != (ID<T> id1, ID<T> id2)
		{
			return id1.id != id2.id;
		}

		public static bool operator <= (ID<T> id1, ID<T> id2)
		{
			return id1.id <= id2.id;
		}
		public static bool operator >= (ID<T> id1, ID<T> id2)
		{
			return id1.id >= id2.id;
		}
		public static bool operator <  (ID<T> id1, ID<T> id2)
		{
			return id1.id <  id2.id;
		}
		public static bool operator >  (ID<T> id1, ID<T> id2)
		{
			return id1.id >  id2.id;
		}

		public override bool Equals(object obj)
		{
			if(obj is ID<T>)
			{
				return this.Equals((ID<T>)obj);
			}
			return false;
		}

		public bool Equals(ID<T> obj)
		{
			return this.id == obj.id;
		}

		/// <summary>
		/// The raw int serves as its own hash, which keeps it consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return this.id;
		}

		public int CompareTo(ID<T> other)
		{
			return this.id.CompareTo(other.id);
		}
	}
}
