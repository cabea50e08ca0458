/*
 * Checks RememberHashtable: it copies the entries of the dictionary given to its constructor, and
 * its indexer getter records each key read in LastRequestedKey, while the setter leaves it
 * unchanged.
 */
using System.Collections;
using EvteBex.ExtensionPeers;
using Xunit;

namespace EvteBex.Tests
{
    public class RememberHashtableTests
    {
        [Fact]
        public void HoldsTheEntriesOfTheDictionaryItIsBuiltFrom()
        {
            var table = new RememberHashtable(new Hashtable { { 1, "one" }, { 2, "two" } });

            Assert.Equal(2, table.Count);
            Assert.Equal("one", table[1]);
            Assert.Equal("two", table[2]);
        }

        [Fact]
        public void RecordsTheLastKeyReadHitOrMissButNotWrites()
        {
            var table = new RememberHashtable(new Hashtable { { 1, "one" } });

            Assert.Equal("one", table[1]);
            Assert.Equal(1, table.LastRequestedKey);

            // A miss still records the key and yields null, as a Hashtable read does.
            Assert.Null(table[7]);
            Assert.Equal(7, table.LastRequestedKey);

            table[2] = "two";
            Assert.Equal(7, table.LastRequestedKey);
        }
    }
}
