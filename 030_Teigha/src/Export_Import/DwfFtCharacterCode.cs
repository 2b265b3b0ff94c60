/*
 * Character code kinds starting at 1; 0 has no name but is the default.
 */
using Teigha.Runtime;

namespace Teigha.Export_Import
{
    [Wrapper("DwfPageData::FontResource::CharacterCode")]
    public enum DwfFtCharacterCode
    {
        Unicode = 1,
        Symbol,
        Glyphidx
    }
}
