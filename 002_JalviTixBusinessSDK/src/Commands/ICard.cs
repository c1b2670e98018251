namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;
    using System;

    /// <summary>
    /// Provides interface to access, modify cards assigned to a user record.
    /// </summary>
    public interface ICard
    {
        /// <summary>
        /// Gets and sets card id.
        /// </summary>
        byte[] CardId { get; set; }

        /// <summary>
        /// Gets and sets card type.
        /// </summary>
        int CardType { get; set; }

        /// <summary>
        /// Gets and sets card status.
        /// </summary>
        CardStatus CardStatus { get; set; }

        /// <summary>
        /// Gets and sets card start date.
        /// </summary>
        Nullable<DateTime> CardStartDate { get; set; }

        /// <summary>
        /// Gets and sets card end date.
        /// </summary>
        Nullable<DateTime> CardEndDate { get; set; }

        /// <summary>
        /// Gets and sets facility code.
        /// </summary>
        Nullable<long> FacilityCode { get; set; }

        /// <summary>
        /// Gets and sets issue level.
        /// </summary>
        Nullable<int> IssueLevel { get; set; }

        /// <summary>
        /// Gets and sets the PIN.
        /// </summary>
        string Pin { get; set; }

        /// <summary>
        /// Gets and sets card priority.
        /// </summary>
        int CardPriority { get; set; }

        /// <summary>
        /// Gets and sets card technology.
        /// </summary>
        CardTechnology CardTechnology { get; set; }
    }
}
