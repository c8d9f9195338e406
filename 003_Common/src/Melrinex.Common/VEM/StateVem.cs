/*
 * Holds a state's id, name and two codes in plain settable properties, with no validation or
 * behavior.
 */
namespace Melrinex.Common.VEM
{
    public class StateVem
    {
        private long _id;
        private string _name;
        /// <summary>
        /// StateCode is numeric and defaults to zero, while SatCode is a separate text code that
        /// stays null until set.
        /// </summary>
        private long _stateCode;
        private string _satCode;

        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public long StateCode
        {
            get { return _stateCode; }
            set { _stateCode = value; }
        }

        public string SatCode
        {
            get { return _satCode; }
            set { _satCode = value; }
        }
    }
}
