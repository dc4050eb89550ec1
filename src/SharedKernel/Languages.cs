/*
 * Display languages; AppConfiguration.CurrentLanguage chooses between English and Arabic lookup
 * names.
 */
namespace SharedKernel.Global;

public enum Languages
{
    english,
    arabic
}
