using System;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// TransactionLogArgs object contains all the properties related to the transactionlog.
    /// </summary>
    public interface ITransactionLogArgs
    {
        #region Properties
        /// <summary>
        /// Gets or sets the startdate of transactionlog
        /// </summary>
        DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the enddate of transactionlog
        /// </summary>
        DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the startcounter of transactionlog
        /// </summary>
        int StartCounter { get; set; }

        /// <summary>
        /// Gets or sets the endcounter of transactionlog
        /// </summary>
        int EndCounter { get; set; }
        #endregion Properties
    }
}
