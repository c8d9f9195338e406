namespace Melrinex.Common.VEM
{
    /// <summary>
    /// Represents a postal code.
    /// </summary>
    public class EPostalCodeVem
    {
        /// <summary>
        /// Gets or sets a value indicating the persistence identifier
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the locality associated to this instance.
        /// </summary>
        public string Locality { get; set; }

        /// <summary>
        /// Gets or sets the municipality associated to this instance.
        /// </summary>
        public string Municipality { get; set; }

        /// <summary>
        /// Gets or sets the state associated to this instance.
        /// </summary>
        public string StateCode { get; set; }

        /// <summary>
        /// Gets or sets the Postal Code formatted as: 5 numbers.
        /// </summary>
        public string PostalCode { get; set; }
    }

}
