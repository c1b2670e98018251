namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Wraps one VisitDay value so that days can be held in a collection.
    /// </summary>
    public interface IVisitDays
    {
        /// <summary>
        /// Provides the possible visit days.
        /// </summary>
        JalviTix.Business.SDK.Data.VisitDay day { get; set; }
    }
}
