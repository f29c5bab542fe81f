/*
 * JSONNull is the JSON null node. It reads as "null" and false, ignores assignments, counts all
 * JSONNull instances as equal, and writes only its type tag in binary or the literal null in text.
 * JSON.Parse passes the string on to JSONNode.Parse.
 */
using System.IO;
using System.Text;

namespace SimpleJSON
{
    public class JSONNull : JSONNode
    {
        public JSONNull() {}

        public override JSONNodeType Tag {
            get { return JSONNodeType.NullValue; }
        }

        public override bool IsNull {
            get { return true; }
        }

        public override string Value {
            get { return "null"; }
            set { }
        }

        public override bool AsBool {
            get { return false; }
            set { }
        }

        public override bool Equals (object obj)
        {
            if (object.ReferenceEquals(this, obj))
                return true;
            return (obj is JSONNull);
        }

        public override int GetHashCode ()
        {
            // A constant hash agrees with Equals, since every JSONNull is equal to every other
            // one.
            return 0;
        }

        public override void Serialize (System.IO.BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONNodeType.NullValue);
        }

        internal override void WriteToStringBuilder (StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode)
        {
            aSB.Append("null");
        }
    }

    public static class JSON
    {
        public static JSONNode Parse (string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
