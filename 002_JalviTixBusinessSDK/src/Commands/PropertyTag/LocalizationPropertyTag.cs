/*
 * Every code is explicit. The language and keyboard members use 1, 3, 4, 6, 15, 17 and 18. The
 * resource key members fill 7 to 13, and ResourceTextLength takes 20.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum LocalizationPropertyTag
    {
        LanguageMainTag = 1,
        LanguageName = 3,
        KeyBoardMainTag = 4,
        KeyBoardName = 6,
        SelectedLanguage = 15,
        SelectedKeyboard = 17,
        LayourViewStartFrom = 18,

        TotalResourceKeys = 7,
        ResourceKeyStartIndex = 8,
        ResourceKeyEndIndex = 9,
        LanguageResourcesMainTag = 10,
        ResourceKey = 11,
        ResourceDefaultText = 12,
        ResourceLocacalizeText = 13,
        ResourceTextLength = 20
    }
}
