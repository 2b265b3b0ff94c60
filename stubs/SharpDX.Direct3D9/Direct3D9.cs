// Stands in for SharpDX.Direct3D9 (not served at 4.0.1): a plain Direct3D 9 device with system-memory textures.
// No GPU and no shader compiler: effects keep the parameter values they are given, and a draw copies the texture
// bound to stage 0 into the render target unchanged.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SharpDX.Direct3D9
{
    [Flags]
    public enum VertexFormat
    {
        None = 0,
        Position = 0x002,
        PositionRhw = 0x004,
        Texture1 = 0x100,
    }

    [Flags]
    public enum Usage
    {
        None = 0,
        RenderTarget = 1,
        Dynamic = 0x200,
    }

    public enum Format
    {
        Unknown = 0,
        A8R8G8B8 = 21,
        X8R8G8B8 = 22,
    }

    public enum Pool
    {
        Default = 0,
        Managed = 1,
        SystemMemory = 2,
    }

    [Flags]
    public enum LockFlags
    {
        None = 0,
        ReadOnly = 0x10,
        Discard = 0x2000,
    }

    public enum DeviceType
    {
        Hardware = 1,
        Reference = 2,
        Software = 3,
    }

    [Flags]
    public enum CreateFlags
    {
        None = 0,
        SoftwareVertexProcessing = 0x20,
        HardwareVertexProcessing = 0x40,
        Multithreaded = 0x4,
    }

    public enum SwapEffect
    {
        Discard = 1,
        Copy = 3,
    }

    public enum PrimitiveType
    {
        TriangleList = 4,
        TriangleStrip = 5,
    }

    [Flags]
    public enum ShaderFlags
    {
        None = 0,
    }

    [Flags]
    public enum FX
    {
        None = 0,
    }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public int BackBufferWidth;
        public int BackBufferHeight;
        public Format BackBufferFormat;
        public IntPtr DeviceWindowHandle;
    }

    public struct SurfaceDescription
    {
        public int Width;
        public int Height;
        public Format Format;
        public Usage Usage;
        public Pool Pool;
    }

    /// <summary>Entry point of Direct3D 9.</summary>
    public class Direct3D : DisposeBase
    {
        protected override void Dispose(bool disposing)
        {
        }
    }

    /// <summary>A device: keeps the vertex format, the bound textures and the render target.</summary>
    public class Device : DisposeBase
    {
        private readonly Dictionary<int, Texture> _textures = new Dictionary<int, Texture>();
        private Surface _renderTarget;

        public Device(Direct3D direct3D, int adapter, DeviceType deviceType, IntPtr controlHandle, CreateFlags createFlags, params PresentParameters[] presentationParameters)
        {
            PresentParameters = presentationParameters != null && presentationParameters.Length > 0 ? presentationParameters[0] : new PresentParameters();
        }

        public PresentParameters PresentParameters { get; private set; }

        public VertexFormat VertexFormat { get; set; }

        public void SetTexture(int sampler, Texture texture)
        {
            _textures[sampler] = texture;
        }

        public void SetRenderTarget(int index, Surface surface)
        {
            _renderTarget = surface;
        }

        public Surface GetRenderTarget(int index)
        {
            return _renderTarget;
        }

        public void BeginScene()
        {
        }

        public void EndScene()
        {
        }

        /// <summary>Copies the texture of stage 0 into the render target (no shading here).</summary>
        public void DrawUserPrimitives<T>(PrimitiveType primitiveType, int primitiveCount, T[] data)
            where T : struct
        {
            Texture source;
            if (_renderTarget == null || !_textures.TryGetValue(0, out source) || source == null)
            {
                return;
            }

            Surface from = source.GetSurfaceLevel(0);
            int count = Math.Min(from.Buffer.Length, _renderTarget.Buffer.Length);
            Buffer.BlockCopy(from.Buffer, 0, _renderTarget.Buffer, 0, count);
        }

        protected override void Dispose(bool disposing)
        {
            _textures.Clear();
            _renderTarget = null;
        }
    }

    /// <summary>A texture with one system-memory surface per level.</summary>
    public class Texture : DisposeBase
    {
        private readonly Surface[] _levels;

        public Texture(Device device, int width, int height, int levelCount, Usage usage, Format format, Pool pool)
        {
            _levels = new Surface[Math.Max(1, levelCount)];
            for (int i = 0; i < _levels.Length; i++)
            {
                _levels[i] = new Surface(Math.Max(1, width >> i), Math.Max(1, height >> i), format, usage, pool);
            }
        }

        public Surface GetSurfaceLevel(int level)
        {
            return _levels[level];
        }

        protected override void Dispose(bool disposing)
        {
            foreach (Surface s in _levels)
            {
                s.Dispose();
            }
        }
    }

    /// <summary>A 32-bit surface held in managed memory; LockRectangle pins it.</summary>
    public class Surface : DisposeBase
    {
        private GCHandle _pin;

        internal Surface(int width, int height, Format format, Usage usage, Pool pool)
        {
            Description = new SurfaceDescription { Width = width, Height = height, Format = format, Usage = usage, Pool = pool };
            Buffer = new byte[width * height * 4];
        }

        internal byte[] Buffer { get; private set; }

        public SurfaceDescription Description { get; private set; }

        public DataRectangle LockRectangle(Rectangle rect, LockFlags flags)
        {
            int pitch = Description.Width * 4;
            if (!_pin.IsAllocated)
            {
                _pin = GCHandle.Alloc(Buffer, GCHandleType.Pinned);
            }

            return new DataRectangle(_pin.AddrOfPinnedObject() + rect.Top * pitch + rect.Left * 4, pitch);
        }

        public DataRectangle LockRectangle(LockFlags flags)
        {
            return LockRectangle(new Rectangle(0, 0, Description.Width, Description.Height), flags);
        }

        public void UnlockRectangle()
        {
            if (_pin.IsAllocated)
            {
                _pin.Free();
            }
        }

        protected override void Dispose(bool disposing)
        {
            UnlockRectangle();
        }
    }

    /// <summary>A parameter or technique of an effect, found by name.</summary>
    public class EffectHandle
    {
        public EffectHandle(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public static implicit operator EffectHandle(string name)
        {
            return name == null ? null : new EffectHandle(name);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>An effect: keeps its source and the values set on its parameters (no compiler here).</summary>
    public class Effect : DisposeBase
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private bool _inPass;

        private Effect(Device device, string source)
        {
            Device = device;
            Source = source;
        }

        public Device Device { get; private set; }

        public string Source { get; private set; }

        public EffectHandle Technique { get; set; }

        /// <summary>Values committed by CommitChanges (or set outside a pass).</summary>
        public IDictionary<string, object> CommittedValues { get; } = new Dictionary<string, object>();

        public static Effect FromString(Device device, string sourceData, ShaderFlags flags)
        {
            return new Effect(device, sourceData);
        }

        public EffectHandle GetParameter(EffectHandle parameter, string name)
        {
            return new EffectHandle(parameter == null ? name : parameter.Name + "." + name);
        }

        public EffectHandle GetTechnique(int index)
        {
            return new EffectHandle("technique" + index);
        }

        public void SetValue<T>(EffectHandle parameter, T value)
        {
            _values[parameter.Name] = value;
            if (!_inPass)
            {
                CommittedValues[parameter.Name] = value;
            }
        }

        public void SetTexture(EffectHandle parameter, Texture texture)
        {
            SetValue(parameter, texture);
        }

        public void CommitChanges()
        {
            foreach (var pair in _values)
            {
                CommittedValues[pair.Key] = pair.Value;
            }
        }

        public int Begin(FX flags = FX.None)
        {
            return 1;
        }

        public void BeginPass(int pass)
        {
            _inPass = true;
        }

        public void EndPass()
        {
            _inPass = false;
        }

        public void End()
        {
            _inPass = false;
        }

        protected override void Dispose(bool disposing)
        {
            _values.Clear();
        }
    }
}
