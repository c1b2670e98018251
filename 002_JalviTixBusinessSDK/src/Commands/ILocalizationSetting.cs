using JalviTix.Business.SDK.Commands;
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Localization data. LanguageNames and KeyBoardNames list what is available, and the Selected
    /// fields choose from them. An unknown keyboard falls back to the device default. StartIndex
    /// and EndIndex bound the span of LanguageResources that is transferred, within
    /// TotalResourceKeys.
    /// </summary>
    public interface ILocalizationSetting
    {
        /// <summary>
        /// Lists the language names 
        /// </summary>
        ICollection<string> LanguageNames { get; set; }
        
        /// <summary>
        /// Lists the keyboard names available in the current language resource
        /// </summary>
        ICollection<string> KeyBoardNames { get; set; }
        
        /// <summary>
        /// Select the desired keyboard to use in a device
        /// If none found the default keyboard of a device is reverted
        /// </summary>
        string SelectedKeyboard { get; set; }

        /// <summary>
        /// Specifies the language name
        /// </summary>
        string SelectedLanguage { get; set; }
            
        /// <summary>
        /// Specifies where the language is defined in a terminal
        /// </summary>
        byte LayourViewStartFrom { get; set; }
        
        /// <summary>
        /// Specifies the total resource keys
        /// </summary>
        int TotalResourceKeys { get; set; }
        
        /// <summary>
        /// Resource start indedx
        /// </summary>
        int StartIndex { get; set; }
        
        /// <summary>
        /// Resource end index
        /// </summary>
        int EndIndex { get; set; }
        
        /// <summary>
        /// Sets the language name
        /// </summary>
        string LanguageName { get; set; }
    
        /// <summary>
        /// Lists each resource with its key together with default text and 
        /// its corrosponding translate text
        /// </summary>
        ICollection<ILanguageResource> LanguageResources { get; set; }
    }

    
}
