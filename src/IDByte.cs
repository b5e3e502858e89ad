/*
 * Wraps a byte so that IDs for different T stay distinct types, and reserves 0 as Invalid. Values
 * come from an IDByteSource<T> or from DeserializeFrom, and SerializeTo hands back the raw byte.
 */
using System;

namespace Shared
{
	// Typesafe wrapper around a byte. Cannot be subclassed.
	public struct IDByte<T> : IEquatable<IDByte<T>>, IComparable<IDByte<T>>
	{
		/// <summary>
		/// Because Invalid is 0, default(IDByte&lt;T&gt;) is already Invalid, and Invalid sorts
		/// below every valid ID.
		/// </summary>
		public static readonly IDByte<T> Invalid = new IDByte<T>(0);

		readonly byte id;
		IDByte(byte id)
		{
			this.id = id;
		}
		public IDByte(IDByteSource<T> source) : this(source.GenNewId()) { }

		public byte SerializeTo()
		{
			return this.id;
		}

		public static IDByte<T> DeserializeFrom(byte id)
		{
			return new IDByte<T>(id);
		}

		public bool IsValid { get { return this.id != Invalid.id; } }

		/// <summary>
		/// The shift is added as an int and cast back to byte, which wraps modulo 256 in an
		/// unchecked context. For example, 250 + 10 gives 4, while both 255 + 1 and 1 + (-1) give
		/// 0, which is Invalid.
		/// </summary>
		public static IDByte<T> operator + (IDByte<T> id, int shift)
		{
			if (!id.IsValid)
			{
				return id;
			}
			return new IDByte<T>((byte)(id.id + shift));
		}

		public override string ToString()
		{
			return this.id == Invalid.id ? "Invalid" : this.id.ToString();
		}

		public static bool operator == (IDByte<T> id1, IDByte<T> id2)
		{
			return id1.id == id2.id;
		}
		public static bool operator != (IDByte<T> id1, IDByte<T> id2)
		{
			return id1.id != id2.id;
		}

		public static bool operator <= (IDByte<T> id1, IDByte<T> id2)
		{
			return id1.id <= id2.id;
		}
		public static bool operator >= (IDByte<T> id1, IDByte<T> id2)
		{
			return id1.id >= id2.id;
		}
		public static bool operator <  (IDByte<T> id1, IDByte<T> id2)
		{
			return id1.id < id2.id;
		}
		public static bool operator >  (IDByte<T> id1, IDByte<T> id2)
		{
			return id1.id > id2.id;
		}

		public override bool Equals(object obj)
		{
			if (obj is IDByte<T>)
			{
				return this.Equals((IDByte<T>)obj);
			}
			return false;
		}

		public bool Equals(IDByte<T> obj)
		{
			return this.id == obj.id;
		}

		public override int GetHashCode()
		{
			return this.id;
		}

		public int CompareTo(IDByte<T> other)
		{
			return this.id.CompareTo(other.id);
		}
	}
}
