/*
 * Text languages: skit lines default to Japanese and switch only when English is set.
 */
namespace Heal {
    public enum Language {
        English,
        Japanese,
    }

}
