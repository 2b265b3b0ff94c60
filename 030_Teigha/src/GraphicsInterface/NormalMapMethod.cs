/*
 * A single normal map method, TangentSpaceNormalMap, with the value 0.
 */
namespace Teigha.GraphicsInterface
{
  public enum NormalMapMethod
  {
    TangentSpaceNormalMap,
  };
}
