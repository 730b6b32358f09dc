/*
 * Lets an enumerator of string-keyed JsonData pairs be read through the non-generic
 * IDictionaryEnumerator interface. Every property reads the wrapped enumerator's current pair, and
 * MoveNext and Reset are passed straight to it.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;

namespace taltaLor.Core.Util.Json
{
    internal class OrderedDictionaryEnumerator : IDictionaryEnumerator
    {
        private IEnumerator<KeyValuePair<string, JsonData>> list_enumerator;

	    public OrderedDictionaryEnumerator (
		    IEnumerator<KeyValuePair<string, JsonData>> enumerator)
	    {
            list_enumerator = enumerator;
	    }

	    public object Current {
		    get { return Entry; }
	    }

	    public DictionaryEntry Entry
	    {
		    get {
			    KeyValuePair<string, JsonData> curr = list_enumerator.Current;
			    // Builds a new DictionaryEntry on each read rather than caching one.
			    return new DictionaryEntry (curr.Key, curr.Value);
		    }
	    }

	    public object Key {
		    get { return list_enumerator.Current.Key; }
	    }

	    public object Value {
		    get { return list_enumerator.Current.Value; }
	    }

	    public bool MoveNext ()
	    {
		    return list_enumerator.MoveNext ();
	    }

	    public void Reset ()
	    {
		    list_enumerator.Reset ();
	    }
    }
}
