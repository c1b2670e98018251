namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// One UI string slot. ResourceKey runs from 0 to 504, which gives 505 slots. Both texts are
    /// limited to 60 characters. A ResourceTextLength of 0 marks the slot as read-only.
    /// </summary>
    public interface ILanguageResource
    {
        /// <summary>
        /// Index for the resource string (0 ~ 504)
        /// </summary>
        int ResourceKey { get; set; }
        
        /// <summary>
        /// English support language (Max 60 characters length)
        /// </summary>
        string DefaultText { get; set; }

        /// <summary>
        /// For localized language (Max 60 characters length)
        /// </summary>
        string LocalizedText { get; set; }

        /// <summary>
        /// If this field is 0, this resource is not editable, others are editable. 
        /// We set the different field for the type of resources. (Supported only DG2 devices.)
        /// </summary>
        int ResourceTextLength { get; set; }
    }
}
