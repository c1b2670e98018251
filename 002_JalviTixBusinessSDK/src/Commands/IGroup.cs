namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Describes one user group and the range of user indices it covers, from StartIndex to
    /// EndIndex.
    /// </summary>
    public interface IGroup
    {
        /// <summary>
        /// Group Index
        /// </summary>
        int GroupIndex { get; set; }
        
        /// <summary>
        /// GroupId
        /// </summary>
        int GroupId { get; set; }

        /// <summary>
        /// GroupName
        /// </summary>
        string GroupName { get; set; }

        /// <summary>
        /// start index of user
        /// </summary>
        int StartIndex { get; set; }

        /// <summary>
        /// end index of user
        /// </summary>
        int EndIndex { get; set; }

        /// <summary>
        /// users count in group
        /// </summary>
        int UsersCountInGroup { get; set; } 
        
    }
}
