// Stand-in for the library Ao.Lang, which the package registry here does not serve:
// only the members that the project calls.
using System.Globalization;

namespace Ao.Lang
{
    public interface ILanguageRoot
    {
        CultureInfo Culture { get; }
    }

    /// <summary>
    /// A language root that holds one culture, for a host to register.
    /// </summary>
    public class LanguageRoot : ILanguageRoot
    {
        public LanguageRoot(CultureInfo culture)
        {
            Culture = culture;
        }

        public CultureInfo Culture { get; }
    }
}
