/*
 * Font request options as single bits from 0x01 to 0x80, so any mix fits in one byte and combines
 * with OR.
 */
using Teigha.Runtime;

namespace Teigha.Export_Import
{
    [Wrapper("DwfPageData::FontResource::Request")]
    public enum DwfFtRequest
    {
        Raw = 0x01,
        Subset = 0x02,
        Compressed = 0x04,
        Fail_If_Variations_Simulated = 0x08,
        Eudc = 0x10,
        Validation_Tests = 0x20,
        Web_Object = 0x40,
        Encrypt_Data = 0x80
    }
}
