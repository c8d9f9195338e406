/*
 * Pairs a numeric key with a string value through plain properties with no checks.
 */
namespace Melrinex.Common.VEM
{
    public class DictionaryVem
    {
        private long _key;
        private string _value;

        public long Key
        {
            get { return this._key; }
            set { this._key = value; }
        }

        public string Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

    }
}
