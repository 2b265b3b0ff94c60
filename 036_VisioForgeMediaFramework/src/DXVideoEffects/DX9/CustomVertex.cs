namespace VisioForge.MediaFramework.DXVideoEffects.DX9
{
    using System.Linq;
    using System.Runtime.InteropServices;
    using SharpDX;
    using SharpDX.Direct3D9;

    /// <summary>
    /// Collection of vertex structures.
    /// </summary>
    public sealed class CustomVertex
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="CustomVertex"/> class from being created.
        /// </summary>
        private CustomVertex()
        {
        }

        /// <summary>
        /// Transformed and textured vertex with x, y, z, rhw and texture coordinates u, v.
        /// </summary>
        public struct TransformedTextured
        {
            /// <summary>
            /// The vertex format.
            /// </summary>
            public const VertexFormat Format = VertexFormat.PositionRhw | VertexFormat.Texture1;

            /// <summary>
            /// vertex x.
            /// </summary>
            public float X;

            /// <summary>
            /// vertex y.
            /// </summary>
            public float Y;

            /// <summary>
            /// vertex z.
            /// </summary>
            public float Z;

            /// <summary>
            /// vertex rhw.
            /// </summary>
            public float Rhw;

            /// <summary>
            /// vertex tu.
            /// </summary>
            public float Tu;

            /// <summary>
            /// vertex tv.
            /// </summary>
            public float Tv;

            /// <summary>
            /// Gets the value for Stride Size
            /// </summary>
            public static int StrideSize
            {
                // Marshal.SizeOf gives the unmanaged size of the six float fields, 6 × 4 = 24
                // bytes, which must match the per-vertex size implied by Format when used as a
                // vertex buffer stride.
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => Marshal.SizeOf(typeof(TransformedTextured));
            }

            /// <summary>
            /// Gets or sets position.
            /// </summary>
            public Vector4 Position
            {
                // Packs the four position floats in field order, with Rhw in W, matching the x, y,
                // z, rhw order that PositionRhw expects.
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get => new Vector4(X, Y, Z, Rhw);

                // Writes all four position fields and leaves Tu and Tv untouched.
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    // Because this is a struct, setting Position on a copy, such as an array
                    // element read into a local, does not change the original element.
                    X = value.X;
                    Y = value.Y;
                    Z = value.Z;
                    Rhw = value.W;
                }
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="TransformedTextured"/> struct.
            /// </summary>
            /// <param name="value">The value <see cref="Vector4"/></param>
            /// <param name="u">The u<see cref="float"/></param>
            /// <param name="v">The v<see cref="float"/></param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TransformedTextured(Vector4 value, float u, float v)
            {
                // W of the vector becomes Rhw; pass 1 for W if no perspective scaling is intended,
                // since 0 would give a zero reciprocal w.
                X = value.X;
                Y = value.Y;
                Z = value.Z;
                Rhw = value.W;
                Tu = u;
                Tv = v;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="TransformedTextured"/> struct.
            /// </summary>
            /// <param name="xvalue">The xvalue<see cref="float"/></param>
            /// <param name="yvalue">The yvalue<see cref="float"/></param>
            /// <param name="zvalue">The zvalue<see cref="float"/></param>
            /// <param name="rhwvalue">The rhwvalue<see cref="float"/></param>
            /// <param name="u">The u<see cref="float"/></param>
            /// <param name="v">The v<see cref="float"/></param>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TransformedTextured(float xvalue, float yvalue, float zvalue, float rhwvalue, float u, float v)
            {
                // Fields are assigned in declaration order, which is also their memory layout;
                // reordering the field declarations would change what the device reads for each
                // vertex.
                X = xvalue;
                Y = yvalue;
                Z = zvalue;
                Rhw = rhwvalue;
                Tu = u;
                Tv = v;
            }
        }
    }
}
