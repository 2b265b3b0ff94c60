/*
 * Name and value pair whose value is an untyped object, so readers must cast it.
 */
namespace Falcon.Core.Entities
{
    public class CustomSetting
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
