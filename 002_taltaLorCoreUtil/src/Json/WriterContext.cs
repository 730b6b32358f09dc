/*
 * Plain holder of two counters and three flags, with no behaviour.
 */
namespace taltaLor.Core.Util.Json
{
    internal class WriterContext
    {
	    public int  Count;
	    public bool InArray;
	    public bool InObject;
	    public bool ExpectingValue;
	    public int  Padding;
    }
}
