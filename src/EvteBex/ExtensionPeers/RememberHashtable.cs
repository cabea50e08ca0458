/*
 * Hashtable copy whose indexer getter stores each looked-up key in LastRequestedKey before
 * returning the value, while setter writes pass through unrecorded.
 */
using System.Collections;
using System.Collections.Generic;

namespace EvteBex.ExtensionPeers
{
    class RememberHashtable : Hashtable
    {
        public RememberHashtable(IDictionary d) : base(d)
        {

        }

        public object LastRequestedKey { get; private set; }

        public override object this[object key] {
 get {
                LastRequestedKey = key;
                return base[key];
            }

            set {
                base[key] = value;
            }
        }
    }
}
