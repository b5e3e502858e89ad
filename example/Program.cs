/*
 * Demonstrates typed identifiers. A counter per entity type mints IDs of four widths. Main then
 * shows storing and restoring a number, validity, shifting, ordering, equality, dictionary lookup
 * and text form. The same counter serves every width for its type, so IDs of different widths
 * drawn from one counter share a single sequence.
 */
using System;
using System.Collections.Generic;
using Shared;

namespace Example
{
	class Player {}
	class Item {}

	// The caller's part: a source that counts up from 1, one per entity type.
	class Counter<T> : IDSource<T>, IDByteSource<T>, IDShortSource<T>, IDLongSource<T>
	{
		/// <summary>
		/// Shared by all four GenNewId methods. The sword therefore takes 1 from items, and the
		/// IDShort minted on the shelf takes 2.
		/// </summary>
		long next = 1;
		int IDSource<T>.GenNewId()
		{
			return (int)this.next++;
		}
		byte IDByteSource<T>.GenNewId()
		{
			// The unchecked cast keeps only the low byte, so a counter at 256 hands back 0.
			return (byte)this.next++;
		}
		short IDShortSource<T>.GenNewId()
		{
			return (short)this.next++;
		}
		long IDLongSource<T>.GenNewId()
		{
			return this.next++;
		}
	}

	class Program
	{
		static void Main()
		{
			Counter<Player> players = new Counter<Player>();
			Counter<Item> items = new Counter<Item>();
			ID<Player> alice = new ID<Player>(players);
			ID<Player> bob = new ID<Player>(players);
			IDLong<Item> sword = new IDLong<Item>(items);
			Console.WriteLine("mint: alice " + alice + ", bob " + bob + ", sword " + sword);

			int stored = bob.SerializeTo();
			Console.WriteLine("store and restore: " + stored + " gives bob again: " + (ID<Player>.DeserializeFrom(stored) == bob));

			Console.WriteLine("valid: bob " + bob.IsValid + ", Invalid " + ID<Player>.Invalid.IsValid + ", default IDByte " + default(IDByte<Item>).IsValid);

			IDByte<Item> last = IDByte<Item>.DeserializeFrom(255);
			// bob holds 2, so this prints 12. The tests expect byte 255 + 1 to wrap to Invalid.
			Console.WriteLine("shift: bob + 10 = " + (bob + 10) + ", byte 255 + 1 = " + (last + 1));

			// Holds 30, 2 (the next value from items) and -4, which sort to -4, 2, 30.
			List<IDShort<Item>> shelf = new List<IDShort<Item>> { IDShort<Item>.DeserializeFrom(30), new IDShort<Item>(items), IDShort<Item>.DeserializeFrom(-4) };
			shelf.Sort();
			Console.WriteLine("order: alice < bob " + (alice < bob) + ", sorted shelf " + string.Join(", ", shelf));

			// alice == sword does not compile: the type argument keeps players and items apart.
			Dictionary<ID<Player>, string> names = new Dictionary<ID<Player>, string> { { alice, "Alice" }, { bob, "Bob" } };
			Console.WriteLine("equality: alice equals sword " + alice.Equals(sword) + ", name of restored bob " + names[ID<Player>.DeserializeFrom(stored)]);

			Console.WriteLine("text: " + IDShort<Item>.Invalid + ", " + IDByte<Item>.DeserializeFrom(200));
		}
	}
}
