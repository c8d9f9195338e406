/*
 * Carries a payment method's numeric id, text code and name as plain settable properties, with no
 * checks or behavior.
 */
namespace Melrinex.Common.VEM
{
    public class PaymentMethodVem
    {
        private long _id;
        private string _code;
        private string _name;

        /// <summary>
        /// Id stays zero until it is set.
        /// </summary>
        public long Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
