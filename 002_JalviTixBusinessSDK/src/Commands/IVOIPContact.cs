namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents a VOIP contact.
    /// </summary>
    public interface IVOIPContact
    {
        /// <summary>
        /// Gets or sets the ID of the VOIP contact.
        /// </summary>
        string ID { get; set; }

        /// <summary>
        /// Gets or sets the name of the VOIP contact.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the VOIP contact is the default contact.
        /// </summary>
        bool DefaultContact { get; set; }
    }
}
