/*
 * Checks the identifier types of all four widths against a counter that starts at any chosen
 * value, so edge values such as each width's minimum can be minted directly. The tests pin the
 * invalid value per width: the minimum for int, short and long, and zero for byte. They also cover
 * round trips through SerializeTo and DeserializeFrom, wrap-around when shifting, and agreement
 * between the operators, CompareTo and List.Sort. Equality, hashing and ToString are checked as
 * well. Two generic helpers use dynamic so one body covers all four widths.
 */
using System;
using System.Collections.Generic;
using Shared;
using Xunit;

namespace Shared.Tests
{
	// The caller's part: a source that counts up from a given value, cut to each width.
	class Counter : IDSource<Counter>, IDByteSource<Counter>, IDShortSource<Counter>, IDLongSource<Counter>
	{
		long next;
		public Counter(long first)
		{
			this.next = first;
		}
		int IDSource<Counter>.GenNewId()
		{
			// The unchecked cast keeps the low 32 bits, so a start of int.MinValue mints exactly
			// the int Invalid value.
			return (int)this.next++;
		}
		byte IDByteSource<Counter>.GenNewId()
		{
			return (byte)this.next++;
		}
		short IDShortSource<Counter>.GenNewId()
		{
			return (short)this.next++;
		}
		long IDLongSource<Counter>.GenNewId()
		{
			return this.next++;
		}
	}

	public class IDTests
	{
		[Fact]
		public void MintTakesTheSourcesNextValue()
		{
			// Each width gets its own counter because all four GenNewId methods advance the same
			// field. With one shared counter, the IDByte here would get 3, not 1.
			Counter ints = new Counter(1), bytes = new Counter(1), shorts = new Counter(1), longs = new Counter(1);
			Assert.Equal(1, new ID<Counter>(ints).SerializeTo());
			Assert.Equal(2, new ID<Counter>(ints).SerializeTo());
			Assert.Equal(1, new IDByte<Counter>(bytes).SerializeTo());
			Assert.Equal(2, new IDByte<Counter>(bytes).SerializeTo());
			Assert.Equal(1, new IDShort<Counter>(shorts).SerializeTo());
			Assert.Equal(2, new IDShort<Counter>(shorts).SerializeTo());
			Assert.Equal(1L, new IDLong<Counter>(longs).SerializeTo());
			Assert.Equal(2L, new IDLong<Counter>(longs).SerializeTo());

			// A source whose next value is the width's invalid value yields an ID equal to
			// Invalid: int.MinValue, byte 0, short.MinValue or long.MinValue.
			Assert.Equal(ID<Counter>.Invalid, new ID<Counter>(new Counter(int.MinValue)));
			Assert.Equal(IDByte<Counter>.Invalid, new IDByte<Counter>(new Counter(0)));
			Assert.Equal(IDShort<Counter>.Invalid, new IDShort<Counter>(new Counter(short.MinValue)));
			Assert.Equal(IDLong<Counter>.Invalid, new IDLong<Counter>(new Counter(long.MinValue)));
		}

		[Fact]
		public void StoreAndRestoreGiveTheSameId()
		{
			// Start values chosen to hit sign and range edges: a negative id, a byte above 127 and
			// long.MaxValue.
			ID<Counter> id = new ID<Counter>(new Counter(-7));
			IDByte<Counter> idByte = new IDByte<Counter>(new Counter(200));
			IDShort<Counter> idShort = new IDShort<Counter>(new Counter(-7));
			IDLong<Counter> idLong = new IDLong<Counter>(new Counter(long.MaxValue));
			Assert.Equal(id, ID<Counter>.DeserializeFrom(id.SerializeTo()));
			Assert.Equal(idByte, IDByte<Counter>.DeserializeFrom(idByte.SerializeTo()));
			Assert.Equal(idShort, IDShort<Counter>.DeserializeFrom(idShort.SerializeTo()));
			Assert.Equal(idLong, IDLong<Counter>.DeserializeFrom(idLong.SerializeTo()));

			// Invalid also round-trips as its plain number, like any other value.
			Assert.Equal(ID<Counter>.Invalid, ID<Counter>.DeserializeFrom(ID<Counter>.Invalid.SerializeTo()));
			Assert.Equal(IDByte<Counter>.Invalid, IDByte<Counter>.DeserializeFrom(IDByte<Counter>.Invalid.SerializeTo()));
			Assert.Equal(IDShort<Counter>.Invalid, IDShort<Counter>.DeserializeFrom(IDShort<Counter>.Invalid.SerializeTo()));
			Assert.Equal(IDLong<Counter>.Invalid, IDLong<Counter>.DeserializeFrom(IDLong<Counter>.Invalid.SerializeTo()));
		}

		[Fact]
		public void OnlyTheInvalidValueIsInvalid()
		{
			Assert.False(ID<Counter>.Invalid.IsValid);
			Assert.False(IDByte<Counter>.Invalid.IsValid);
			Assert.False(IDShort<Counter>.Invalid.IsValid);
			Assert.False(IDLong<Counter>.Invalid.IsValid);

			// default holds 0, which is valid but for IDByte.
			Assert.True(default(ID<Counter>).IsValid && default(ID<Counter>).SerializeTo() == 0);
			Assert.True(default(IDShort<Counter>).IsValid && default(IDShort<Counter>).SerializeTo() == 0);
			Assert.True(default(IDLong<Counter>).IsValid && default(IDLong<Counter>).SerializeTo() == 0);
			Assert.Equal(IDByte<Counter>.Invalid, default(IDByte<Counter>));

			// -1 is an ordinary value: only the one minimum per width is invalid, not every
			// negative number.
			Assert.True(ID<Counter>.DeserializeFrom(-1).IsValid);
			Assert.True(IDShort<Counter>.DeserializeFrom(-1).IsValid);
			Assert.True(IDLong<Counter>.DeserializeFrom(-1).IsValid);
		}

		[Fact]
		public void ShiftAddsAndWrapsToInvalid()
		{
			// Shifting adds the offset, including negative offsets.
			Assert.Equal(ID<Counter>.DeserializeFrom(8), ID<Counter>.DeserializeFrom(5) + 3);
			Assert.Equal(ID<Counter>.DeserializeFrom(-5), ID<Counter>.DeserializeFrom(5) + -10);
			Assert.Equal(ID<Counter>.Invalid, ID<Counter>.Invalid + 1);
			// Stepping past the maximum wraps to the minimum, which is Invalid. Shifting Invalid
			// itself keeps it Invalid.
			Assert.Equal(ID<Counter>.Invalid, ID<Counter>.DeserializeFrom(int.MaxValue) + 1);

			Assert.Equal(IDByte<Counter>.DeserializeFrom(8), IDByte<Counter>.DeserializeFrom(5) + 3);
			// 3 + -5 wraps modulo 256 to 254. Only landing on 0 gives Invalid; passing over it
			// does not.
			Assert.Equal(IDByte<Counter>.DeserializeFrom(254), IDByte<Counter>.DeserializeFrom(3) + -5);
			Assert.Equal(IDByte<Counter>.Invalid, IDByte<Counter>.Invalid + 1);
			Assert.Equal(IDByte<Counter>.Invalid, IDByte<Counter>.DeserializeFrom(255) + 1);

			Assert.Equal(IDShort<Counter>.DeserializeFrom(8), IDShort<Counter>.DeserializeFrom(5) + 3);
			Assert.Equal(IDShort<Counter>.DeserializeFrom(-5), IDShort<Counter>.DeserializeFrom(5) + -10);
			Assert.Equal(IDShort<Counter>.Invalid, IDShort<Counter>.Invalid + 1);
			Assert.Equal(IDShort<Counter>.Invalid, IDShort<Counter>.DeserializeFrom(32767) + 1);
			// 32767 + 2 wraps past short.MinValue to -32767, so only a result equal to the minimum
			// is Invalid.
			Assert.Equal(IDShort<Counter>.DeserializeFrom(-32767), IDShort<Counter>.DeserializeFrom(32767) + 2);

			Assert.Equal(IDLong<Counter>.DeserializeFrom(8), IDLong<Counter>.DeserializeFrom(5) + 3);
			Assert.Equal(IDLong<Counter>.DeserializeFrom(-5), IDLong<Counter>.DeserializeFrom(5) + -10);
			Assert.Equal(IDLong<Counter>.Invalid, IDLong<Counter>.Invalid + 1);
			Assert.Equal(IDLong<Counter>.Invalid, IDLong<Counter>.DeserializeFrom(long.MaxValue) + 1);
		}

		[Fact]
		public void OperatorsCompareToAndSortAgree()
		{
			AssertOrdered(ID<Counter>.DeserializeFrom(-5), ID<Counter>.DeserializeFrom(3));
			AssertOrdered(IDByte<Counter>.DeserializeFrom(100), IDByte<Counter>.DeserializeFrom(200));
			AssertOrdered(IDShort<Counter>.DeserializeFrom(-5), IDShort<Counter>.DeserializeFrom(3));
			AssertOrdered(IDLong<Counter>.DeserializeFrom(-5), IDLong<Counter>.DeserializeFrom(3));
		}

		// The operators are reached through dynamic, so one helper serves all four widths.
		static void AssertOrdered<TId>(TId low, TId high) where TId : IComparable<TId>
		{
			// dynamic binds <, <= and the others at run time to each ID type's own operators,
			// which the IComparable constraint does not expose.
			dynamic l = low, h = high, same = low;
			Assert.True(l < h && l <= h && h > l && h >= l && l <= same && l >= same);
			Assert.False(h < l || h <= l || l > h || l >= h || l < same || l > same);
			Assert.True(low.CompareTo(high) < 0 && high.CompareTo(low) > 0 && low.CompareTo(low) == 0);
			// Inserted high first so the sort must reorder. List.Sort reaches CompareTo through
			// the IComparable constraint.
			List<TId> list = new List<TId> { high, low };
			list.Sort();
			Assert.Equal(new TId[] { low, high }, list);
		}

		[Fact]
		public void EqualIdsAreEqualAndHashAlike()
		{
			// The last stranger in each call is a boxed plain number of the matching width, so
			// Equals(object) must check the type and not just the number.
			AssertEquality(ID<Counter>.DeserializeFrom(7), ID<Counter>.DeserializeFrom(7), ID<Counter>.DeserializeFrom(8), ID<string>.DeserializeFrom(7), IDLong<Counter>.DeserializeFrom(7), 7);
			AssertEquality(IDByte<Counter>.DeserializeFrom(7), IDByte<Counter>.DeserializeFrom(7), IDByte<Counter>.DeserializeFrom(8), IDByte<string>.DeserializeFrom(7), ID<Counter>.DeserializeFrom(7), (byte)7);
			AssertEquality(IDShort<Counter>.DeserializeFrom(7), IDShort<Counter>.DeserializeFrom(7), IDShort<Counter>.DeserializeFrom(8), IDShort<string>.DeserializeFrom(7), ID<Counter>.DeserializeFrom(7), (short)7);
			AssertEquality(IDLong<Counter>.DeserializeFrom(7), IDLong<Counter>.DeserializeFrom(7), IDLong<Counter>.DeserializeFrom(8), IDLong<string>.DeserializeFrom(7), ID<Counter>.DeserializeFrom(7), 7L);
		}

		// Strangers hold the same number as id in another type argument, width or a plain number.
		static void AssertEquality<TId>(TId id, TId same, TId other, params object[] strangers) where TId : IEquatable<TId>
		{
			dynamic d = id, s = same, o = other;
			// Both the typed Equals and the object overload are checked, so they must agree with
			// == and !=.
			Assert.True(d == s && d != o && id.Equals(same) && id.Equals((object)same));
			Assert.False(d != s || d == o || id.Equals(other) || id.Equals((object)other));
			foreach(object stranger in strangers)
			{
				Assert.False(id.Equals(stranger));
			}
			// Equal ids must hash alike, otherwise the dictionary lookup by same below would miss.
			Assert.Equal(id.GetHashCode(), same.GetHashCode());
			Dictionary<TId, string> names = new Dictionary<TId, string>();
			names[id] = "found";
			// Storing other as well checks that a different key neither overwrites nor shadows id.
			names[other] = "other";
			Assert.Equal("found", names[same]);
		}

		[Fact]
		public void ToStringGivesTheNumberOrInvalid()
		{
			Assert.Equal("-5", ID<Counter>.DeserializeFrom(-5).ToString());
			Assert.Equal("200", IDByte<Counter>.DeserializeFrom(200).ToString());
			Assert.Equal("-5", IDShort<Counter>.DeserializeFrom(-5).ToString());
			Assert.Equal("-5", IDLong<Counter>.DeserializeFrom(-5).ToString());

			// Invalid prints as the word rather than its number, for example not -2147483648 for
			// ID or 0 for IDByte.
			Assert.Equal("Invalid", ID<Counter>.Invalid.ToString());
			Assert.Equal("Invalid", IDByte<Counter>.Invalid.ToString());
			Assert.Equal("Invalid", IDShort<Counter>.Invalid.ToString());
			Assert.Equal("Invalid", IDLong<Counter>.Invalid.ToString());
		}
	}
}
